/*
 * Maps the dataset's valid-value enums to and from what the database columns hold. Int-stored
 * enums go through plain casts in their helper classes. Code-letter enums keep the letter's
 * character code as the member value, so VVCodeToString and VVCodeToInt convert between a
 * one-letter string and that value. Each helper class pairs with one enum and offers only the
 * directions it needs: ToInt or ToString for writing, ToEnum for reading. No helper checks that a
 * value names a member, so any int or letter passes through unchanged.
 */
namespace BxPPSDataSets
{
    /// <summary>
    /// The valid values (VV…Enum) of the dataset's columns and their helpers, which convert an enum to the value
    /// that the database stores and back. Enums stored as an SAP code letter have the letter as their value.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region Enums stored as int
        public enum VVPDCTransactionTypeEnum { None = 0 }

        public enum VVPDCProcessStateEnum { New = 0, Processed = 1, Error = 2 }

        /// <summary>
        /// vvoWorkCenter is an alias with the same value 1, so both names compare equal and a value
        /// read back as 1 matches either; which of the two names ToString shows is not fixed.
        /// </summary>
        public enum VVOperationResourceTypeEnum { WorkCenter = 1, vvoWorkCenter = WorkCenter, Employee = 2, Tool = 3, Constraint = 4 }

        public enum VVOperationResourceStateEnum { None = 0 }

        public enum VVAllocationTypeEnum { Forecast = 1, Firm = 2 }

        public enum VVItemRoleEnum { Operation = 1 }

        /// <summary>SAP's WOR1.ItemType / ITT1.Type.</summary>
        public enum VVBOMItemTypeEnum { Item = 4, MissingOperationNumber = Item, Resource = 290, ResourceCapacity = Resource }

        /// <summary>
        /// Itm aliases Row (1); Operation (3) and SupplierOperation (4) are the row types that
        /// BxPPSBLLModule.IsOperationLine treats as operation boundaries.
        /// </summary>
        public enum VVBOMRowTypeEnum { Row = 1, Itm = Row, RoutingStage = 2, Operation = 3, SupplierOperation = 4 }

        public enum VVMilestoneTypeEnum { NoMilestone = 0, Open = 1, Intermediate = 2 }
        #endregion

        #region Enums stored as an SAP code letter
        /// <summary>SAP's ITT1.IssueMthd / WOR1.IssueType; ByProduction is the add-on's own.</summary>
        public enum VVIssueMethodEnum { Backflush = 'B', IssueToBackflush = Backflush, Manual = 'M', ByProduction = 'P' }

        /// <summary>OITM.EvalSystem.</summary>
        public enum VVInventorySystemEnum { AVG = 'A', FIFO = 'F', LIFO = 'L' }

        /// <summary>OITT.TreeType.</summary>
        public enum VVTreeTypesEnum { ProductionTree = 'P' }

        /// <summary>OADM.ConsumeMtd.</summary>
        public enum VVConsumeMethodEnum { BackwardForward = 'B', ForwardBackward = 'F' }

        /// <summary>OWOR.Status; manualOrder is the material waiters report's own.</summary>
        public enum VVProductionOrderStatusEnum
        {
            /// <summary>
            /// Each member's value is its letter's character code, e.g. Planned is 'P', which is
            /// 80; the lowercase names are aliases sharing a value, except closedProductionOrder
            /// and manualOrder, which have their own letters.
            /// </summary>
            Planned = 'P', plannedProductionOrder = Planned, Released = 'R', releasedOrder = Released,
            closedProductionOrder = 'L', manualOrder = 'M'
        }

        /// <summary>OITM.GLMethod.</summary>
        public enum VVGLMethodEnum { AccountByWarehouse = 'W', AccountByItemGroup = 'C', AccountByItemWhse = 'L' }

        /// <summary>
        /// Turns a code-letter enum value back into a one-letter string, e.g. 82 gives "R"; 0, the
        /// value a missing code reads as, gives null so that no letter is written.
        /// </summary>
        private static string VVCodeToString(int value)
        {
            return value == 0 ? null : ((char)value).ToString();
        }

        private static int VVCodeToInt(string code)
        {
            // Only the first character counts, so "RX" reads as 'R' (82); null or empty gives 0,
            // which names no member of any code-letter enum here.
            return string.IsNullOrEmpty(code) ? 0 : code[0];
        }
        #endregion

        #region Helpers
        public static class VVPDCTransactionType
        {
            public static int ToInt(VVPDCTransactionTypeEnum value) { return (int)value; }
        }

        public static class VVOperationResourceType
        {
            public static int ToInt(VVOperationResourceTypeEnum value) { return (int)value; }
            /// <summary>
            /// An unchecked cast: ToEnum(7) returns a value that no member names instead of
            /// failing.
            /// </summary>
            public static VVOperationResourceTypeEnum ToEnum(int value) { return (VVOperationResourceTypeEnum)value; }
        }

        public static class VVAllocationType
        {
            /// <summary>The allocations of released production orders.</summary>
            public const VVAllocationTypeEnum Released = VVAllocationTypeEnum.Firm;

            public static int ToInt(VVAllocationTypeEnum value) { return (int)value; }
            public static VVAllocationTypeEnum ToEnum(int value) { return (VVAllocationTypeEnum)value; }
        }

        public static class VVItemRole
        {
            public static int ToInt(VVItemRoleEnum value) { return (int)value; }
        }

        public static class VVBOMItemType
        {
            public static int ToInt(VVBOMItemTypeEnum value) { return (int)value; }
        }

        public static class VVBOMRowType
        {
            public static int ToInt(VVBOMRowTypeEnum value) { return (int)value; }
        }

        public static class VVMilestoneType
        {
            public static int ToInt(VVMilestoneTypeEnum value) { return (int)value; }
            public static VVMilestoneTypeEnum ToEnum(int value) { return (VVMilestoneTypeEnum)value; }
        }

        public static class VVIssueMethod
        {
            /// <summary>
            /// Round-trips with ToEnum: ToString(Backflush) gives "B", and ToEnum("B") gives
            /// Backflush again, which equals the alias IssueToBackflush that BxPPSBLLModule
            /// compares against.
            /// </summary>
            public static string ToString(VVIssueMethodEnum value) { return VVCodeToString((int)value); }
            public static VVIssueMethodEnum ToEnum(string code) { return (VVIssueMethodEnum)VVCodeToInt(code); }
        }

        /// <summary>Codes other than A/F/L (S standard, B serial/batch) give an enum value that no member names.</summary>
        public static class VVInventorySystem
        {
            public static VVInventorySystemEnum ToEnum(string code) { return (VVInventorySystemEnum)VVCodeToInt(code); }
        }

        public static class VVTreeTypes
        {
            public static VVTreeTypesEnum ToEnum(string code) { return (VVTreeTypesEnum)VVCodeToInt(code); }
        }

        public static class VVConsumeMethod
        {
            public static string ToString(VVConsumeMethodEnum value) { return VVCodeToString((int)value); }
            public static VVConsumeMethodEnum ToEnum(string code) { return (VVConsumeMethodEnum)VVCodeToInt(code); }
        }

        public static class VVProductionOrderStatus
        {
            public static string ToString(VVProductionOrderStatusEnum value) { return VVCodeToString((int)value); }
            /// <summary>
            /// A code outside P, R, L and M yields an unnamed value that equals none of the members
            /// in comparisons.
            /// </summary>
            public static VVProductionOrderStatusEnum ToEnum(string code) { return (VVProductionOrderStatusEnum)VVCodeToInt(code); }
        }

        public static class VVGLMethod
        {
            public static VVGLMethodEnum ToEnum(string code) { return (VVGLMethodEnum)VVCodeToInt(code); }
        }
        #endregion
    }
}

namespace BxPPSDataSets.AggreateSets { }

namespace BxPPSDataSets.BxPPSDataSetTableAdapters { }
