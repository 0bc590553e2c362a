/*
 * Holds the fixed English texts of the add-on's messages. Texts with no variable part are
 * read-only properties returning a literal. Texts with variable parts are Format methods that
 * insert their object arguments into a template with string.Format, and C holds the exception
 * texts in the same form. Nothing is looked up at run time, so each call returns the same template
 * whatever the language setting. Only the formatting of the arguments follows the current culture,
 * because string.Format is called without a format provider.
 */
namespace BxPPSLocalization
{
    /// <summary>
    /// The add-on's message texts (English).
    /// </summary>
    public static class L
    {
        /// <summary>
        /// Each get returns the same literal; there is no argument and nothing to format.
        /// </summary>
        public static string MaterialGroupFilteringNotImplementedYet { get { return "Filtering by material group is not implemented yet."; } }
        public static string QuantityMustBeGreaterThanZero { get { return "The quantity must be greater than zero."; } }
        /// <summary>
        /// The text names InitializeSequenceService as the call to make first; it only describes
        /// that order and checks nothing itself.
        /// </summary>
        public static string SequenceServiceNotInitializedCallInitializeSequenceServiceFirst { get { return "The sequence service is not initialized: call InitializeSequenceService first."; } }

        /// <summary>
        /// Arguments are typed object and formatted with the current culture: a null argument
        /// becomes an empty string in the text, and a number or date prints in the culture's
        /// notation, e.g. 1234.5 may print as 1234,5.
        /// </summary>
        public static string CannotFindFormattedSearchesForIndexIdFormat(object indexId) { return string.Format("Cannot find the formatted search for index ID {0}.", indexId); }
        public static string CannotFindUserQueriesForKeyFormat(object key) { return string.Format("Cannot find the user query for key {0}.", key); }
        public static string CouldNotFindBillOfMaterialsFormat(object treeCode) { return string.Format("Could not find the bill of materials {0}.", treeCode); }
        public static string CouldNotFindItemFormat(object itemCode) { return string.Format("Could not find the item {0}.", itemCode); }
        public static string ForItemTheMilestoneSettingsAreIncorrectInTheBoMFormat(object itemCode) { return string.Format("For item {0} the milestone settings are incorrect in the BoM.", itemCode); }
        public static string GetByKeyFatalFailureCannotFindBoMForFormat(object treeCode) { return string.Format("GetByKey fatal failure: cannot find the BoM for {0}.", treeCode); }
        public static string ItemNotFoundForCodeFormat(object itemCode) { return string.Format("Item not found for code {0}.", itemCode); }
        /// <summary>
        /// Two-argument texts fill {0} and {1} in parameter order, e.g. ("B01", "A100") gives "More
        /// than one batch number found for batch B01 and item A100.".
        /// </summary>
        public static string MoreThanOneBatchNumbersFoundForBatchAndItemFormat(object batchNumber, object itemCode) { return string.Format("More than one batch number found for batch {0} and item {1}.", batchNumber, itemCode); }
        public static string MoreThanOneBinLocationFoundForFormat(object binLocation) { return string.Format("More than one bin location found for {0}.", binLocation); }
        public static string MoreThanOneBusinessPartnerFoundByFilterFormat(object filter) { return string.Format("More than one business partner found by filter {0}.", filter); }
        public static string MoreThanOneEmployeeFoundForFormat(object employee) { return string.Format("More than one employee found for {0}.", employee); }
        public static string MoreThanOneItemsFoundForFormat(object itemCode) { return string.Format("More than one item found for {0}.", itemCode); }
        public static string MoreThanOneManufacturingOperationFoundForCodeFormat(object code) { return string.Format("More than one manufacturing operation found for code {0}.", code); }
        /// <summary>
        /// Employee first and work center second, matching the parameter order.
        /// </summary>
        public static string MoreThanOnePDCExtendedConfigurationFoundForFormat(object employeeID, object workCenter) { return string.Format("More than one PDC extended configuration found for employee {0} and work center {1}.", employeeID, workCenter); }
        public static string MoreThanOnePDCTerminalConfigurationFoundForFormat(object terminalID) { return string.Format("More than one PDC terminal configuration found for terminal {0}.", terminalID); }
        public static string MoreThanOneProblemReasonFoundForCodeFormat(object reasonCode) { return string.Format("More than one problem reason found for code {0}.", reasonCode); }
        /// <summary>
        /// The ByFilter texts take the filter string as the caller built it, so the message shows
        /// the whole clause, however long.
        /// </summary>
        public static string MoreThanOneProductTreesLineFoundByFilterFormat(object filter) { return string.Format("More than one BoM line found by filter {0}.", filter); }
        public static string MoreThanOneProductionOrderFoundByFilterFormat(object filter) { return string.Format("More than one production order found by filter {0}.", filter); }
        public static string MoreThanOneProductionOrderLineFoundByFilterFormat(object filter) { return string.Format("More than one production order line found by filter {0}.", filter); }
        public static string MoreThanOneProductionOrderOperationFoundByFilterFormat(object filter) { return string.Format("More than one production order operation found by filter {0}.", filter); }
        public static string MoreThanOnePurchaseOrderFoundByFilterFormat(object filter) { return string.Format("More than one purchase order found by filter {0}.", filter); }
        public static string MoreThanOnePurchaseOrderLineExtensionFoundByFilterFormat(object filter) { return string.Format("More than one purchase order line extension found by filter {0}.", filter); }
        public static string MoreThanOnePurchaseOrderLineFoundByFilterFormat(object filter) { return string.Format("More than one purchase order line found by filter {0}.", filter); }
        public static string MoreThanOnePurchaseQuotationFoundByFilterFormat(object filter) { return string.Format("More than one purchase quotation found by filter {0}.", filter); }
        public static string MoreThanOnePurchaseRequestFoundByFilterFormat(object filter) { return string.Format("More than one purchase request found by filter {0}.", filter); }
        public static string MoreThanOneSalesOrderLineFoundByFilterFormat(object filter) { return string.Format("More than one sales order line found by filter {0}.", filter); }
        public static string MoreThanOneSalesQuotationFoundByFilterFormat(object filter) { return string.Format("More than one sales quotation found by filter {0}.", filter); }
        public static string MoreThanOneSerialNumbersFoundForSerialAndItemFormat(object serialNumber, object itemCode) { return string.Format("More than one serial number found for serial {0} and item {1}.", serialNumber, itemCode); }
        public static string MoreThanOneSupplierFoundByFilterFormat(object filter) { return string.Format("More than one supplier found by filter {0}.", filter); }
        public static string MoreThanOneWorkCenterFoundForCodeFormat(object code) { return string.Format("More than one work center found for code {0}.", code); }
        public static string NoBinLocationFoundForFormat(object binLocation) { return string.Format("No bin location found for {0}.", binLocation); }
        public static string NoManufacturingOperationFoundForCodeFormat(object code) { return string.Format("No manufacturing operation found for code {0}.", code); }
        /// <summary>
        /// Three placeholders filled in parameter order: document, then line, then operation.
        /// </summary>
        public static string NoPurchaseOrderLineFoundForDocEntryLineNumberOperationCodeFormat(object docEntry, object lineNumber, object operationCode) { return string.Format("No purchase order line found for document {0}, line {1} and operation {2}.", docEntry, lineNumber, operationCode); }
        /// <summary>
        /// The placeholders run against the parameter order: operationCode fills {1} but prints
        /// first. PostBooking passes the production order DocEntry and the operation code, so (12,
        /// "OP10") gives "The operation OP10 of production order 12 was not found.".
        /// </summary>
        public static string ProdOrderOperationNotFoundFormat(object docEntry, object operationCode) { return string.Format("The operation {1} of production order {0} was not found.", docEntry, operationCode); }
        /// <summary>
        /// The 20-character limit appears only in the text; this method measures nothing and
        /// formats any name it is given.
        /// </summary>
        public static string TooLongName20ForBoMItemCodeFormat(object itemCode) { return string.Format("The name {0} is too long for a BoM item code (20 characters at most).", itemCode); }
        /// <summary>
        /// Three arguments in order: the data type, then the column, then the table.
        /// </summary>
        public static string UnknownDataTypeForColumnInFormat(object dataType, object columnName, object tableName) { return string.Format("Unknown data type {0} for column {1} in {2}.", dataType, columnName, tableName); }
        /// <summary>
        /// Formats the tree type as passed; a VVTreeTypesEnum value prints as its member name, or
        /// as its number if no member names it.
        /// </summary>
        public static string UnsupportedTreeTypeOnlyProductionTreeBoMsSupportedFormat(object treeType) { return string.Format("Unsupported tree type {0}: only production tree BoMs are supported.", treeType); }
    }

    /// <summary>
    /// The add-on's exception texts (English).
    /// </summary>
    public static class C
    {
        /// <summary>
        /// Formats the resource type as given; an enum value such as a VVOperationResourceTypeEnum
        /// prints by name, or as a number when no member names it.
        /// </summary>
        public static string ExceptionUnhandledResourceType(object resourceType) { return string.Format("Unhandled resource type {0}.", resourceType); }
    }
}
