using System;
using System.Collections.Generic;

using TxDataSets;
using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDataSets;
using static BxPPSDataSets.DataObjects.BxPPSDataObjectSet;
using BxPPSLocalization;

namespace BxPPSDALModules
{
    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {
        /// <summary>
        /// Apaga a categoria UDF.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="nameID">Código da categoria UDF.</param>
        /// <param name="formID">Código do formulário relacionado a categoria UDF.</param>
        public virtual void UDFCategoryDelete(BxIADONETTransaction tx, string nameID, int formID)
        {
            string commandText;

            // HANA needs double-quoted identifiers and the other database type takes square
            // brackets. Both branches must stay the same apart from quoting. FormID is stored as
            // the negated form code in text, so formID 1250 is matched as '-1250'.
            if (BxCoreUtility.DBTYPE_HANA)
                commandText = "DELETE FROM \"CUDC\" " +
                              "WHERE \"NameID\" = " + BxCoreUtility.ToSQLString(nameID) + " " +
                              "AND \"FormID\" = " + BxCoreUtility.ToSQLString("-" + formID);
            else
                commandText = "DELETE FROM [CUDC] " +
                              "WHERE NameID = " + BxCoreUtility.ToSQLString(nameID) + " " +
                              "AND FormID = " + BxCoreUtility.ToSQLString("-" + formID);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Elimina uma operação na árvore de produtos partindo do seu codigo.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="operationCode">Codigo da operação na árvore de produtos.</param>
        public virtual void ProductTreeOperationDeleteByCode(BxIADONETTransaction tx, string operationCode)
        {
            // Child rows go first: the resource requirements, then the suppliers, then the
            // cost-centre amounts. Only after that is the operation row deleted, so no row is left
            // pointing at a code that no longer exists. Keep this order when adding related
            // tables.
            this.ProductTreeOperationResourceRequirementsDeleteByOperationCode(tx, operationCode);//primeiro elimina os recursos requeridos

            this.ProductTreeOperationSuppliersDeleteByOperationCode(tx, operationCode); //depois elimina os fornecedores da operação

            //elimina em Centro de custo operação

            string commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.MaCCCostAmount) + " WHERE " + ClauseEQ(BxPPSDataSet.Me.MaCCCostAmount.ProductTreeOperationColumn, operationCode);

            // The DELETE is run through GetRecordset. The recordset is disposed at once because
            // the statement gives nothing back to read.
            using (tx.GetRecordset(commandText))
            { }

            //elimina na tabela de operações da arvore de produção

            commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ProductTreeOperation) + " WHERE " +
                             ClauseEQ(BxPPSDataSet.Me.ProductTreeOperation.CodeColumn, operationCode);

            // This is the last step. The operation row goes only after every table that refers to
            // its code has been cleared.
            using (tx.GetRecordset(commandText))
            { }
        }

        /// <summary>
        /// Elimina todos os recursos requeridos de uma operação na árvore de produtos.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="operationCode">Codigo da operação na árvore de produtos.</param>
        public virtual void ProductTreeOperationResourceRequirementsDeleteByOperationCode(BxIADONETTransaction tx, string operationCode)
        {
            string commandText =
                "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ProductTreeOperationResourceRequirements) +
                " WHERE " + ClauseEQ(BxPPSDataSet.Me.ProductTreeOperationResourceRequirements.ProductTreeOperationIDColumn, operationCode);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Elimina todos os fornecedores de uma operação.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="operationCode">Codigo da operação na árvore de produtos.</param>
        public virtual void ProductTreeOperationSuppliersDeleteByOperationCode(BxIADONETTransaction tx, string operationCode)
        {
            string commandText =
                "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ProductTreeOperationSuppliers) +
                " WHERE " + ClauseEQ(BxPPSDataSet.Me.ProductTreeOperationSuppliers.ProductTreeOperationIDColumn, operationCode);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Elimina uma operação na tabela de produção.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="itemCode">Codigo do artigo associado a operação</param>
        public virtual void ManufacturingOperationDeleteByItemCode(BxIADONETTransaction tx, string itemCode)
        {
            // Both tables are keyed by the item code. Requirements match it on OperationCode and
            // operations match it on Name. Requirements are removed before the operation they
            // belong to.
            string commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.OperationResourceRequirements) + " WHERE " +
                ClauseEQ(BxPPSDataSet.Me.OperationResourceRequirements.OperationCodeColumn, itemCode);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();

            commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ManufacturingOperation) + " WHERE " +
                ClauseEQ(BxPPSDataSet.Me.ManufacturingOperation.NameColumn, itemCode);

            cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Delete de um plano de turnos e seus dias de turno.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="shiftPlanCode">Código do plano de turnos.</param>
        public virtual void ShiftPlanDeleteByCode(BxIADONETTransaction tx, string shiftPlanCode)
        {
            /* apaga para cada plano de turnos os respectivos dias de turno que compoem o plano de turnos */
            this.ShiftPlanDayDeleteByShiftPlanCode(tx, shiftPlanCode);

            // The shift plan is removed only after its days, which the call above deletes.
            string commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ShiftPlan) + " WHERE " +
                ClauseEQ(BxPPSDataSet.Me.ShiftPlan.CodeColumn, shiftPlanCode);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Apaga para cada plano de turnos os respectivos dias de turno que compoem o plano de turnos
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="shiftPlanCode">Código do plano de turnos.</param>
        public virtual void ShiftPlanDayDeleteByShiftPlanCode(BxIADONETTransaction tx, string shiftPlanCode)
        {
            string commandText = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ShiftPlanDay) + " WHERE " +
            ClauseEQ(BxPPSDataSet.Me.ShiftPlanDay.ShiftPlanColumn, shiftPlanCode);

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Apaga para cada plano de turnos os respectivos dias de turno que compoem o plano de turnos num ano especifico
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="shiftPlanCode">Código do plano de turnos.</param>
        /// <param name="year">ano em que sao apagados os registos</param>
        public virtual void ShiftPlanDayDeleteByShiftPlanCodeAndYear(BxIADONETTransaction tx, string shiftPlanCode, int year)
        {
            // This is a half-open range from 1 January of year, inclusive, to 1 January of year +
            // 1, exclusive. Any time of day on 31 December is caught and nothing from the next
            // year is. year must be between 1 and 9998, because otherwise the DateTime constructor
            // throws ArgumentOutOfRangeException.
            string commandText = 
                "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ShiftPlanDay) + 
                " WHERE " + ClauseEQ(BxPPSDataSet.Me.ShiftPlanDay.ShiftPlanColumn, shiftPlanCode) +
                " AND " + ClauseGE(BxPPSDataSet.Me.ShiftPlanDay.DateColumn, new DateTime(year, 1, 1)) + 
                " AND " + ClauseLT(BxPPSDataSet.Me.ShiftPlanDay.DateColumn, new DateTime(year + 1, 1, 1));

            BxSqlCommand cmd = new BxSqlCommand(commandText, tx);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Retorna o conjunto de registros da tabela de operação no tipo BxPPSDataset.ManufacturingOperationDataTable.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="filter">Um filtro que define quais são as registros que fazem parte do conjunto de resultado.</param>
        /// <param name="orderBy">Um ordenamento que descreve a sequência dos registro no conjunto.</param>
        /// <returns>Um conjunto de registros da tabela de operação no tipo BxPPSDataset.ManufacturingOperationDataTable.</returns>
        public virtual BxPPSDataSet.ManufacturingOperationDataTable ManufacturingOperationsQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            BxPPSDataSet.ManufacturingOperationDataTable result = tx.QueryDataTable<BxPPSDataSet.ManufacturingOperationDataTable>(filter, orderBy);

            // With no operations the lookups are skipped and the empty table is returned as it is.
            if (result.Count > 0)
            {
                // Distinct operation names, which are the item codes. Each one is sent once in the
                // IN lists below.
                List<string> itemCodes = new List<string>();
                foreach (BxPPSDataSet.ManufacturingOperationRow row in result)
                {
                    if (!itemCodes.Contains(row.Name))
                        itemCodes.Add(row.Name);
                }

                // Item data fills in description, inventory unit of measure and whether the item
                // can be outsourced. An operation with no matching item keeps those fields unset.
                BxPPSDataSet.ItemsDataTable items = this.ItemsQueryByItemCodes(tx, itemCodes);

                // Only requirements of the work-center type are read. Other resource types never
                // affect the work-center fields below.
                string innerFilter = BxCoreUtility.ClauseIN(BxPPSDataSet.Me.OperationResourceRequirements.OperationCodeColumn, itemCodes) + " AND " +
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.OperationResourceRequirements.ResourceTypeColumn, BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.vvoWorkCenter));

                BxPPSDataSet.OperationResourceRequirementsDataTable rrs = itemCodes.Count > 0 ? OperationResourceRequirementsQuery(tx, innerFilter, null) : null;

                // Only the first requirement found for each operation code is kept. Later ones for
                // the same code are ignored. No order is passed to the query, so this code does
                // not fix which one comes first.
                BxDictionary<string, BxPPSDataSet.OperationResourceRequirementsRow> rsDict = new BxDictionary<string, BxPPSDataSet.OperationResourceRequirementsRow>();

                foreach (BxPPSDataSet.OperationResourceRequirementsRow rr in rrs)
                    if (!rsDict.ContainsKey(rr.OperationCode))
                        rsDict.Add(rr.OperationCode, rr);

                // Every field filled here is a Trans field on the returned rows.
                foreach(BxPPSDataSet.ManufacturingOperationRow row in result)
                {
                    BxPPSDataSet.ItemsRow item = items.FindByItemCode(row.Name);

                    if (item != null)
                    {
                        row.DescriptionTrans = item.ItemNameSBO;
                        row.InventoryUoMTrans = item.InventoryUOMSBO;
                        row.IsOutsourcableTrans = item.PurchaseItemSBO;
                    }

                    BxPPSDataSet.OperationResourceRequirementsRow rrRow = null;

                    // Operations without a work-center requirement keep their work-center fields
                    // unset.
                    if (rsDict.TryGetValue(row.Name, out rrRow))
                    {
                        row.WorkCenterFeatureTrans = rrRow.Feature;
                        row.WorkCenterFeatureNameTrans = rrRow.FeatureNameTrans;
                        row.IsMandatoryWorkCenterTrans = rrRow.IsMandatoryResource;
                        row.PreferredWorkCenterTrans = rrRow.PreferredWorkCenter;
                        row.PreferredWorkCenterNameTrans = rrRow.PreferredResourceNameTrans;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retorna o conjunto de registros da tabela de operação no tipo BxPPSDataset.ManufacturingOperationDataTable partindo de um critério pré definido.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="itemCodes">Código dos artigos da tabela de operação.</param>
        /// <returns>Um conjunto de registros da tabela de operação no tipo BxPPSDataset.ManufacturingOperationDataTable.</returns>
        public virtual BxPPSDataSet.ManufacturingOperationDataTable ManufacturingOperationsQueryByItemCodes(BxIDALTransaction tx, List<string> itemCodes)
        {
            string innerFilter = null;
            // An empty list never reaches the database and gives a new empty table. A null list
            // throws NullReferenceException here.
            if (itemCodes.Count > 0)
            {
                innerFilter = BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ManufacturingOperation.OperationCodeColumn, itemCodes);
                return this.ManufacturingOperationsQuery(tx, innerFilter, null);
            }
            else
                return BxPPSDataSet.Me.NewManufacturingOperationDataTable();
        }

        /// <summary>
        /// Retorna o conjunto de registros da tabela de fornecedores de uma operação na árvore de produtos.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="filter">Um filtro que define quais são as registros que fazem parte do conjunto de resultado.</param>
        /// <param name="orderBy">Um ordenamento que descreve a sequência dos registro no conjunto.</param>
        /// <returns>Um conjunto de registros da tabela de fornecedores de uma operação na árvore de produtos.</returns>
        public virtual ProductTreeOperationSuppliersObjectList ProductTreeOperationSuppliersQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            ProductTreeOperationSuppliersObjectList result = new ProductTreeOperationSuppliersObjectList();
            BxPPSDataSet.ProductTreeOperationSuppliersDataTable table = tx.QueryDataTable<BxPPSDataSet.ProductTreeOperationSuppliersDataTable>(filter, orderBy);

            // The table is loaded into the object list first and only then cleared and disposed.
            // Reversing these two steps would load an emptied table.
            result.LoadFromDataTableWithAllProperties(table);
            BxPPSDataSet.ClearDisposeNullDataTable(table);

            return result;
        }
        
        /// <summary>
        /// Retorna o conjunto de registros da tabela de Requisição de recursos de uma operação na árvore de produtos.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="filter">Um filtro que define quais são as registros que fazem parte do conjunto de resultado.</param>
        /// <param name="orderBy">Um ordenamento que descreve a sequência dos registro no conjunto.</param>
        /// <returns>Um conjunto de registros da tabela de Requisição de recursos de uma operação na árvore de produtos.</returns>
        public virtual ProductTreeOperationResourceRequirementsObjectList ProductTreeOperationRequirementsQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            ProductTreeOperationResourceRequirementsObjectList result = new ProductTreeOperationResourceRequirementsObjectList();
            BxPPSDataSet.ProductTreeOperationResourceRequirementsDataTable table = tx.QueryDataTable<BxPPSDataSet.ProductTreeOperationResourceRequirementsDataTable>(filter, orderBy);

            result.LoadFromDataTableWithAllProperties(table);
            BxPPSDataSet.ClearDisposeNullDataTable(table);

            return result;
        }


        /// <summary>
        /// Retorna o valor da tabela de configuração para a chave fornecida.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="key">Chave de pesquisa.</param>
        /// <returns>Retorna o valor da tabela de configuração para a chave fornecida.</returns>
        public string GetBXConfigValue(BxIDALTransaction tx, string key)
        {
            string query = "SELECT " + BxCoreUtility.QDBColumnName(TxDataSet.Me.Configuration.ValueColumn) + 
                           " FROM " + BxCoreUtility.QDBTableName(TxDataSet.Me.Configuration) +
                           " WHERE " + BxCoreUtility.ClauseEQ(TxDataSet.Me.Configuration.CodeColumn, key);
            // The result is null when the key has no row. Only the first row is read.
            string result = null;

            using (TxISQLRecordset rs = tx.GetRecordset(query))
            {
                if (!rs.EoF)
                {
                    result = rs.GetFieldString(BxCoreUtility.DBColumnName(TxDataSet.Me.Configuration.ValueColumn));
                }
            }

            return result;
        }

        /// <summary>
        /// Retorna uma linha da tabela de PDCTerminalConfiguration pelo TerminalID.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="terminalID">Criterio de pesquisa.</param>
        /// <returns>Retorna uma linha da tabela de PDCTerminalConfiguration pelo TerminalID.</returns>
        public virtual BxPPSDataSet.PDCTerminalConfigurationRow PDCTerminalConfigurationGetByTerminalID(BxIADONETTransaction tx, string terminalID)
        {
            BxPPSDataSet.PDCTerminalConfigurationDataTable dt = tx.QueryDataTable<BxPPSDataSet.PDCTerminalConfigurationDataTable>(
                ClauseEQ(BxPPSDataSet.Me.PDCTerminalConfiguration.TerminalIDColumn, terminalID), null);

            // A duplicate terminal ID is treated as an error rather than picking one row. No row
            // gives null.
            if (dt.Count > 1)
                throw new Exception(L.MoreThanOnePDCTerminalConfigurationFoundForFormat(terminalID));

            if (dt.Count == 1)
                return dt[0];
            else
                return null;
        }

        /// <summary>
        /// Retorna uma linha da tabela de PDCExtendedConfiguration para os criterios passados.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="employeeID">Criterio de pesquisa.</param>
        /// <param name="workCenter">Criterio de pesquisa.</param>
        /// <returns>Retorna uma linha da tabela de PDCExtendedConfiguration para os criterios passados.</returns>
        public virtual BxPPSDataSet.PDCExtendedConfigurationRow PDCExternalConfigurationGetByEmployeeIDWorkCenter(BxIADONETTransaction tx, int employeeID, string workCenter)
        {
            BxPPSDataSet.PDCExtendedConfigurationDataTable dt = null;
            string filter = null;
            // An empty or null work center skips the two lookups that use it. Only the
            // employee-only lookup and the default lookup remain.
            bool workCenterProvided = !string.IsNullOrEmpty(workCenter);
            bool configFound = false;

            // Lookups go from most specific to least and stop at the first single match: employee
            // with work center, then employee with no work center, then work center with no
            // employee, then the default row. At every level more than one match throws.
            if (!configFound & workCenterProvided)
            {
                filter = ClauseEQ(BxPPSDataSet.Me.PDCExtendedConfiguration.EmployeeIDColumn, employeeID) + " AND " + ClauseEQ(BxPPSDataSet.Me.PDCExtendedConfiguration.WorkCenterColumn, workCenter);

                dt = tx.QueryDataTable<BxPPSDataSet.PDCExtendedConfigurationDataTable>(filter, null);

                if (dt.Count > 1)
                    throw new Exception(L.MoreThanOnePDCExtendedConfigurationFoundForFormat(employeeID, workCenter));

                if (dt.Count == 1)
                    configFound = true;
            }

            if (!configFound)
            {
                // This level matches rows whose work center is null. It is the employee-wide
                // setting used when no work-center-specific row exists.
                filter = ClauseEQ(BxPPSDataSet.Me.PDCExtendedConfiguration.EmployeeIDColumn, employeeID) + " AND " + ClauseIsNull(BxPPSDataSet.Me.PDCExtendedConfiguration.WorkCenterColumn);
                
                dt = tx.QueryDataTable<BxPPSDataSet.PDCExtendedConfigurationDataTable>(filter, null);

                if (dt.Count > 1)
                    throw new Exception(L.MoreThanOnePDCExtendedConfigurationFoundForFormat(employeeID, string.Empty));

                if (dt.Count == 1)
                    configFound = true;
            }

            if (!configFound & workCenterProvided)
            {
                // This level matches rows whose employee is null. It is the work-center-wide
                // setting for any employee.
                filter = ClauseIsNull(BxPPSDataSet.Me.PDCExtendedConfiguration.EmployeeIDColumn) + " AND " + ClauseEQ(BxPPSDataSet.Me.PDCExtendedConfiguration.WorkCenterColumn, workCenter);

                dt = tx.QueryDataTable<BxPPSDataSet.PDCExtendedConfigurationDataTable>(filter, null);

                if (dt.Count > 1)
                    throw new Exception(L.MoreThanOnePDCExtendedConfigurationFoundForFormat(string.Empty, workCenter));

                if (dt.Count == 1)
                    configFound = true;
            }

            if (!configFound)
            {
                // The last fallback is the single row flagged as default.
                filter = ClauseEQ(BxPPSDataSet.Me.PDCExtendedConfiguration.IsDefaultColumn, true);

                dt = tx.QueryDataTable<BxPPSDataSet.PDCExtendedConfigurationDataTable>(filter, null);

                if (dt.Count > 1)
                    throw new Exception(L.MoreThanOnePDCExtendedConfigurationFoundForFormat(string.Empty, string.Empty));

                if (dt.Count == 1)
                    configFound = true;
            }

            if (configFound)
            {
                // The bin location name is looked up only for a positive bin ID. With
                // throwExceptionIfNotFound true, an ID with no bin throws rather than leaving the
                // name empty.
                if (dt[0].BinLocation > 0)
                {
                    BxPPSDataSet.BinLocationsRow binLocation = this.BinLocationGetByID(tx, dt[0].BinLocation, true);
                    if (binLocation != null)
                        dt[0].BinLocationNameTrans = binLocation.BinLocationCodeSBO;
                }

                return dt[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Recupera os dados de a um Employee pelo seu pinCode
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="pinCode">Código do PIN do trabalhador.</param>
        /// <param name="employeeId">Código do PIN quando encontrado pelo campo configurado; null no caso contrário.</param>
        /// <returns>Retorna os dados do trabalhador.</returns>
        public virtual BxPPSDataSet.EmployeesRow EmployeeGetByPinCode(BxIADONETTransaction tx, string pinCode, out string employeeId)
        {
            
            //Verifica se o parametro ECCFL esta preenchido, se nao estiver usa o pinCode como Employee.EmployeeIDSBO
            string userPinCodeField = GetBXConfigValue(tx, "ECCFL");
            // employeeId stays null unless the employee is found through the configured ECCFL
            // column.
            employeeId = null;
            if(BxCoreUtility.IsEmpty(userPinCodeField))
            {
                // Without ECCFL the PIN itself must be the numeric employee ID. A PIN that is not
                // numeric returns null without any query.
                if (BxCoreUtility.IntParseable(pinCode))
                {
                    return this.EmployeeGetByBadgeID(tx, BxCoreUtility.IntParse(pinCode));
                }
                else
                    return null;
            }
            else
            {
                // The ECCFL value is used as a column name. It is wrapped in double quotes with
                // inner quotes doubled, so the whole value is read as one identifier.
                string commandText = "SELECT " + BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.Employees.EmployeeIDSBOColumn) + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.Employees) +
                                      " WHERE \"" + userPinCodeField.Replace("\"", "\"\"") + "\" = " + BxCoreUtility.ToSQLString(pinCode);

                // An empID of 0 means no match. Only the first matching employee is used.
                int empID = 0;

                using (TxISQLRecordset rs = tx.GetRecordset(commandText))
                {    
                
                    if (!rs.EoF)
                    {
                        empID = rs.GetFieldInt(BxCoreUtility.DBColumnName(BxPPSDataSet.Me.Employees.EmployeeIDSBOColumn));
                    }
                }

                if (empID > 0)
                {
                    // The out value is the PIN that matched, not the numeric empID.
                    employeeId = pinCode;
                    return this.EmployeeGetByBadgeID(tx, empID);
                }
                else
                {
                    return null;
                }
            }            
        }

        /// <summary>
        /// Recuperar os dados de um Employee pelo EmployeeID.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="id">Código do trabalhador.</param>
        /// <returns>Retorna os dados do trabalhador.</returns>
        public virtual BxPPSDataSet.EmployeesRow EmployeeGetByBadgeID(BxIADONETTransaction tx, int id)
        {
            BxPPSDataSet.EmployeesDataTable dt = BxPPSDataSet.Me.NewEmployeesDataTable();
            BxDataTableAdapter btda = new BxDataTableAdapter(tx, dt, dt.empIDColumn.ColumnName + " = " + BxCoreUtility.ToSQLString(id), null);

            int c = btda.Fill();

            // More than one employee with this ID throws. None gives null.
            if (c > 1)
                throw new Exception(L.MoreThanOneEmployeeFoundForFormat(id));
            else if (c == 1)
            {
                BxPPSDataSet.EmployeesRow result = dt[0];
                // Null middle name and picture are turned into empty strings, so callers can read
                // them without null checks.
                if (result.IsMiddleNameSBONull())
                    result.MiddleNameSBO = "";

                if(result.IsPictureSBONull())
                    result.PictureSBO = "";

                // The roles come from HEM6 joined to OHTY by role type.
                string roleQuery = "SELECT OHTY.name FROM HEM6 JOIN OHTY ON HEM6.roleID = OHTY.typeID WHERE empID = " + BxCoreUtility.IntToSQLString(id);

                result.Roles = new List<string>();
                using(TxISQLRecordset rs = tx.GetRecordset(roleQuery))
                {
                    while(!rs.EoF)
                    {
                        string roleName = rs.GetFieldString("name");
                        // A role name listed more than once for the employee is added only once.
                        if (!result.Roles.Contains(roleName))
                            result.Roles.Add(roleName);
                        rs.MoveNext();
                    }
                }
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Retorna dados da tabela de localização.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="id">Identificador da localização.</param>
        /// <param name="throwExceptionIfNotFound">true para lançar uma exceção quando não encontrar a localização.</param>
        /// <returns>Retorna dados da tabela de localização.</returns>
        public virtual BxPPSDataSet.BinLocationsRow BinLocationGetByID(BxIADONETTransaction tx, int id, bool throwExceptionIfNotFound)
        {
            BxPPSDataSet.BinLocationsDataTable dt = BxPPSDataSet.Me.NewBinLocationsDataTable();
            BxDataTableAdapter btda = new BxDataTableAdapter(tx, dt, ClauseEQ(dt.AbsEntryColumn, id), null);

            int c = btda.Fill();

            // Not found returns null or throws, depending on throwExceptionIfNotFound. More than
            // one match always throws, whatever the flag.
            if (c == 0)
            {
                if (throwExceptionIfNotFound)
                    throw new Exception(L.NoBinLocationFoundForFormat(id));
                return null;
            }
            else if (c > 1)
                throw new Exception(L.MoreThanOneBinLocationFoundForFormat(id));
            else
                return dt[0];
        }

        /// <summary>
        /// Retorna os dados de uma localização atraves do seu codigo de barras ou nome, pesquisa primeiro pelo codigo de barras.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="code">Código do codigo de barras da localização ou nome da localização.</param>
        /// <param name="throwExceptionIfNotFound">true para lançar uma exceção quando não encontrar a localização.</param>
        /// <returns>Retorna os dados de uma localização atraves do seu codigo de barras ou nome, pesquisa primeiro pelo codigo de barras.</returns>
        public virtual BxPPSDataSet.BinLocationsRow BinLocationGetByCode(BxIADONETTransaction tx, string code, bool throwExceptionIfNotFound)
        {
            BxPPSDataSet.BinLocationsDataTable dt = BxPPSDataSet.Me.NewBinLocationsDataTable();
            // The barcode is tried first. A barcode that matches several bins throws without
            // falling back to the name.
            BxDataTableAdapter btda = new BxDataTableAdapter(tx, dt, ClauseEQ(dt.BarCodeSBOColumn, code), null);

            int c = btda.Fill();

            if (c == 0)
            {
                // This is the fallback by bin code. dt is reused, and it holds no rows here
                // because the barcode lookup filled none.
                btda = new BxDataTableAdapter(tx, dt, ClauseEQ(dt.BinLocationCodeSBOColumn, code), null);

                c = btda.Fill();

                if (c == 0)
                {
                    if (throwExceptionIfNotFound)
                        throw new Exception(L.NoBinLocationFoundForFormat(code));
                    return null;
                }
                else if (c > 1)
                    throw new Exception(L.MoreThanOneBinLocationFoundForFormat(code));
                else
                    return dt[0];
            }
            else if (c > 1)
                throw new Exception(L.MoreThanOneBinLocationFoundForFormat(code));
            else
                return dt[0];
        }

        /// <summary>
        /// Retorna a quantidade disponvel de um artigo na localizacao
        /// </summary> 
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="itemCode">Codigo do artigo</param>
        /// <param name="warehouseCode">Codigo do armazem </param>
        /// <param name="binLocationCode">Codigo da localizacao</param>
        /// <returns>Retorna a quantidade disponivel de um artigo na localizacao</returns>
        public virtual decimal GetBinLocationAvailableQuantityByCode(BxIADONETTransaction tx, string itemCode, string warehouseCode, string binLocationCode)
        {
            string cmdText = @"SELECT BinCode, OnHandQty FROM OIBQ 
					INNER JOIN OBIN ON OIBQ.BinAbs = OBIN.AbsEntry WHERE OIBQ.ItemCode = " + BxCoreUtility.StringToSQLString(itemCode) +
                    " AND OIBQ.WhsCode = " + BxCoreUtility.StringToSQLString(warehouseCode) +
                    " AND OBIN.BinCode = " + BxCoreUtility.StringToSQLString(binLocationCode);
            using (TxISQLRecordset rs = tx.GetRecordset(cmdText))
            {
                // Only the first row's OnHandQty is returned. No row gives 0, so a missing item,
                // warehouse or bin all look the same as an empty bin.
                while (!rs.EoF)
                {
                    return rs.GetFieldDecimal("OnHandQty");    
                }
            }
            return 0.0m;
        }

        /// <summary>
        /// Obtém os dados do número de lote pesquisando pelo código do número de lote e o código do artigo.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="batchNumber">Código do número de lote.</param>
        /// <param name="itemCode">Código do artigo.</param>
        /// <param name="testMultiple">true para lançar uma exceção quando encontrar mais de um registro; false no caso contrário.</param>
        /// <param name="whCode">Código do armazém (opcional).</param>
        /// <returns>Retorna os dados do número de lote pesquisando pelo código do número de lote e o código do artigo.</returns>
        public virtual BxPPSDataSet.BatchNumbersRow BatchNumberGetByNumberAndItemCode(BxIADONETTransaction tx, string batchNumber, string itemCode, bool testMultiple, string whCode = null)
        {
            BxPPSDataSet.BatchNumbersDataTable dt = BxPPSDataSet.Me.NewBatchNumbersDataTable();
            string filter = BxCoreUtility.ClauseEQ(dt.BatchNumColumn, batchNumber) + " AND " + BxCoreUtility.ClauseEQ(dt.ItemCodeSBOColumn, itemCode);

            // The warehouse filter is added only when a warehouse is given. Without it, the same
            // batch held in several warehouses counts as several matches.
            if(!string.IsNullOrEmpty(whCode))
                filter += " AND " + BxCoreUtility.ClauseEQ(dt.WarehouseSBOColumn, whCode);

            BxDataTableAdapter btda = new BxDataTableAdapter(tx, dt, filter, null);

            int c = btda.Fill();

            if (c > 1)
            {
                // When testMultiple is false the first row is returned. No order is passed, so
                // this code does not fix which row that is.
                if (testMultiple)
                    throw new Exception(L.MoreThanOneBatchNumbersFoundForBatchAndItemFormat(batchNumber, itemCode));
                return dt[0];
            }
            else if (c == 1)
                return dt[0];
            else
                return null;
        }

        /// <summary>
        /// Obtém os dados do número de série pesquisando pelo código do número de série e o código do artigo.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="serialNumber">Código do número de série.</param>
        /// <param name="itemCode">Código do artigo.</param>
        /// <returns>Retorna os dados do número de série pesquisando pelo código do número de série e o código do artigo.</returns>
        public virtual BxPPSDataSet.SerialNumbersRow SerialNumberGetByNumberAndItemCode(BxIADONETTransaction tx, string serialNumber, string itemCode)
        {
            BxPPSDataSet.SerialNumbersDataTable dt = BxPPSDataSet.Me.NewSerialNumbersDataTable();
            string filter = BxCoreUtility.ClauseEQ(dt.InternalSerialNumberSBOColumn, serialNumber) + " AND " + BxCoreUtility.ClauseEQ(dt.ItemCodeSBOColumn, itemCode);
            BxDataTableAdapter btda = new BxDataTableAdapter(tx, dt, filter, null);

            int c = btda.Fill();

            if (c > 1)
                throw new Exception(L.MoreThanOneSerialNumbersFoundForSerialAndItemFormat(serialNumber, itemCode));
            else if (c == 1)
            {
                // Allocation is worked out with a separate query and stored only on the returned
                // row.
                dt[0].IsAllocatedTrans = SerialNumberGetIsAllocated(tx, dt[0]);
            return dt[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Obtém a localização de um número de série.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="serialNumber">Código do número de série.</param>
        /// <returns>Retorna o código da localização do número de série.</returns>
        public virtual string SerialNumberGetBinLocationByNumber(BxIADONETTransaction tx, string serialNumber)
        {
            // The outer joins mean a serial with no bin still gives a row, with no BinCode. Only
            // the first row is read, and an unknown serial gives null.
            string cmdText = @"SELECT OSRI.IntrSerial, OBIN.BinCode FROM OSRI 
							INNER JOIN OSRN ON OSRI.IntrSerial = OSRN.DistNumber
							LEFT OUTER JOIN OSBQ ON OSRN.AbsEntry = OSBQ.SnBMDAbs
							LEFT OUTER JOIN OBIN ON OSBQ.BinAbs = OBIN.AbsEntry WHERE OSRI.IntrSerial = " + BxCoreUtility.StringToSQLString(serialNumber);
            string binCode = null;
            using(TxISQLRecordset rs = tx.GetRecordset(cmdText))
            {
                if (!rs.EoF)
                    binCode = rs.GetFieldString("BinCode");
            }
            return binCode;
        }

        /// <summary>
        /// Obtém as localizações de um lote e as respectivas quantidades.
        /// </summary>
        /// <param name="tx">Transação.</param>
        /// <param name="batchNumber">Código do lote.</param>
        /// <param name="itemCode">Código do artigo.</param>
        /// <param name="warehouseCode">Código do armazém.</param>
        /// <returns>Retorna os códigos das localizações do lote com as quantidades disponíveis.</returns>
        public virtual List<KeyValuePair<string, decimal>> BatchNumberGetBinLocationByNumberAndItemCode(BxIADONETTransaction tx, string batchNumber, string itemCode, string warehouseCode)
        {
            // The batch must match on both number and item. Because OBBQ.WhsCode is tested in
            // WHERE, batches with no OBBQ row are dropped. Only bins in the requested warehouse
            // are listed.
            string cmdText = @"SELECT OIBT.BatchNum, OBIN.BinCode, OBBQ.OnHandQty FROM OIBT 
						INNER JOIN OBTN ON OIBT.BatchNum = OBTN.DistNumber AND OIBT.ItemCode = OBTN.ItemCode
						LEFT OUTER JOIN OBBQ ON OBTN.AbsEntry = OBBQ.SnBMDAbs
						LEFT OUTER JOIN OBIN ON OBBQ.BinAbs = OBIN.AbsEntry WHERE OBBQ.WhsCode = OIBT.WhsCode AND OIBT.BatchNum = " + BxCoreUtility.StringToSQLString(batchNumber)
                                + " AND OIBT.ItemCode = " + BxCoreUtility.StringToSQLString(itemCode)
                                + " AND OIBT.WhsCode = " + BxCoreUtility.StringToSQLString(warehouseCode);
            // There is one entry per bin row, not merged. No rows gives an empty list, never null.
            List<KeyValuePair<string, decimal>> results = new List<KeyValuePair<string, decimal>>();
            using (TxISQLRecordset rs = tx.GetRecordset(cmdText))
            {
                while (!rs.EoF)
                {
                    string binCode = rs.GetFieldString("BinCode");
                    decimal quantity = rs.GetFieldDecimal("OnHandQty");

                    results.Add(new KeyValuePair<string, decimal>(binCode, quantity));
                    rs.MoveNext();
                }
            }

            return results;
        }

        /// <summary>
        /// Valida se o numero de série está alocado.
        /// </summary>
        /// <param name="tx">Transação em andamento.</param>
        /// <param name="serialRow">Linha numero de série</param>
        /// <returns>Retorna se o numero de série esta alocado</returns>
        public virtual bool SerialNumberGetIsAllocated(BxIADONETTransaction tx, BxPPSDataSet.SerialNumbersRow serialRow)
        {
            // AllocQty is summed over every ITL1 row for the item and system number. The serial
            // counts as allocated only when that total is above zero.
            string cmdText = @"SELECT SUM(AllocQty) as AllocQty FROM ITL1 WHERE ItemCode = " + BxCoreUtility.StringToSQLString(serialRow.ItemCodeSBO)
                                + " AND SysNumber = " + BxCoreUtility.IntToSQLString(serialRow.SystemSerialNumberSBO);
            bool isAllocated = false;
            using (TxISQLRecordset rs = tx.GetRecordset(cmdText))
            {
                if (!rs.EoF)
                {
                    decimal allocQty = rs.GetFieldDecimal("AllocQty");
                    isAllocated = allocQty > 0.0m;
                }
            }
            return isAllocated;
        }
    }
}
