/*
 * Fetches single purchase documents (orders, quotations, requests and order lines) by a
 * caller-supplied SQL filter through an ADO.NET transaction. Each method fills a new typed table
 * from the shared dataset with a BxDataTableAdapter. It returns the only matching row, or null
 * when none matches, and throws a localized exception naming the filter when more than one row
 * matches.
 */
using System;
using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDataSets;
using BxPPSLocalization;


namespace BxPPSDALModules
    {
        public partial class BxPPSDALModule : BxModuleBase
            {
                #region PurchaseQuotations

                /// <summary>
                /// Constraints are removed from the new table before the fill, so rows load without
                /// the typed table's key and uniqueness checks.
                /// </summary>
                public BxPPSDataSet.PurchaseOrdersRow PurchaseOrderQuery(BxIADONETTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.PurchaseOrdersDataTable table = BxPPSDataSet.Me.NewPurchaseOrdersDataTable();
                        table.Constraints.Clear();

                        BxDataTableAdapter adapter = new BxDataTableAdapter(tx, table, filter, null);
                        int count = adapter.Fill();

                        // The row count from Fill decides the result: two or more matches throw
                        // with the filter in the message, exactly one returns that row, and zero
                        // returns null.
                        if ((count > 1))
                            throw new Exception(L.MoreThanOnePurchaseOrderFoundByFilterFormat(filter));

                        else if ((count == 1))
                        {
                            return table[0];
                        }
                        else
                            return null;
                    }

                /// <summary>
                /// Same single-row pattern, applied to purchase quotations with cleared
                /// constraints.
                /// </summary>
                public BxPPSDataSet.PurchaseQuotationsRow PurchaseQuotationQuery(BxIADONETTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.PurchaseQuotationsDataTable table = BxPPSDataSet.Me.NewPurchaseQuotationsDataTable();
                        table.Constraints.Clear();

                        BxDataTableAdapter adapter = new BxDataTableAdapter(tx, table, filter, null);
                        int count = adapter.Fill();

                        if ((count > 1))
                            throw new Exception(L.MoreThanOnePurchaseQuotationFoundByFilterFormat(filter));

                        else if ((count == 1))
                        {
                            return table[0];
                        }
                        else
                            return null;
                    }
                #endregion

                #region PurchaseRequests

                /// <summary>
                /// Same single-row pattern, applied to purchase requests with cleared constraints.
                /// </summary>
                public BxPPSDataSet.PurchaseRequestsRow PurchaseRequestQuery(BxIADONETTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.PurchaseRequestsDataTable table = BxPPSDataSet.Me.NewPurchaseRequestsDataTable();
                        table.Constraints.Clear();

                        BxDataTableAdapter adapter = new BxDataTableAdapter(tx, table, filter, null);
                        int count = adapter.Fill();

                        if ((count > 1))
                            throw new Exception(L.MoreThanOnePurchaseRequestFoundByFilterFormat(filter));

                        else if ((count == 1))
                        {
                            return table[0];
                        }
                        else
                            return null;
                    }
                #endregion

                #region PurchaseOrder_Lines


                /// <summary>
                /// Single-row lookup for purchase order lines; unlike the header queries, this
                /// table keeps its constraints during the fill.
                /// </summary>
                public BxPPSDataSet.PurchaseOrders_LinesRow PurchaseOrderLineQuery(BxIADONETTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.PurchaseOrders_LinesDataTable table = BxPPSDataSet.Me.NewPurchaseOrders_LinesDataTable();

                        BxDataTableAdapter adapter = new BxDataTableAdapter(tx, table, filter, null);
                        int count = adapter.Fill();

                        if ((count > 1))
                            throw new Exception(L.MoreThanOnePurchaseOrderLineFoundByFilterFormat(filter));

                        else if ((count == 1))
                        {
                            return table[0];
                        }
                        else
                            return null;
                    }
                #endregion
            }
    }
