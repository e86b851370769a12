/*
 * Computes percentage footers for three grids, prints and exports grids, and loads a master/detail
 * report from SQL Server into a shared DataSet. The three custom-summary handlers follow
 * DevExpress's Start, Calculate and Finalize phases. Start zeroes that grid's accumulator fields,
 * Calculate adds two cell values per row into the pair chosen by the summary item's Tag, and
 * Finalize reports amount divided by base times 100. The query path starts at OnRunClick, which
 * calls RebindWarehouseReport; that method clears the grids and the DataSet, hands
 * LoadWarehouseReportData to ShowLoading to fill it, then links the filled tables and binds them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Sto_Product_RepALL
{

    public partial class PMain : PluginInterface.FormPlugin
    {
        #region -----自訂彙總計算-----
        /// <summary>
        /// Running sums shared across summary events: each handler owns eight fields, a Base
        /// (denominator) and an Amount (numerator) for each of tags 0, 1, 2 and 3, with the Total
        /// pair serving tag 3.
        /// </summary>
        double SalesCase0Base, SalesCase0Amount, SalesCase1Base, SalesCase1Amount;
        double SalesCase2Base, SalesCase2Amount, SalesTotalBase, SalesTotalAmount;
        double CostCase0Base, CostCase0Amount, CostCase1Base, CostCase1Amount;
        double CostCase2Base, CostCase2Amount, CostTotalBase, CostTotalAmount;
        double ProfitCase0Base, ProfitCase0Amount, ProfitCase1Base, ProfitCase1Amount;
        double ProfitCase2Base, ProfitCase2Amount, ProfitTotalBase, ProfitTotalAmount;

        /// <summary>
        /// Custom summary handler for the sales grid: for a footer item with Tag 1, rows whose two
        /// cells hold 200 and 50 finish as (50 / 200) * 100 = 25.
        /// </summary>
        private void CalculateSalesSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Convert.ToInt32 turns a null Tag into 0, and a Tag outside 0 to 3 matches no case,
            // so such an item accumulates nothing and gets no TotalValue from this handler.
            int tag = Convert.ToInt32(((DevExpress.XtraGrid.GridSummaryItem)e.Item).Tag);
            // The sender must be a GridView; otherwise view is null and the row reads in the
            // Calculate phase throw.
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Start clears all eight sales fields, not just the pair for this item's tag, so each
            // item's sums are right only if its Start, Calculate and Finalize run without another
            // sales item's Start in between.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                SalesCase2Base = 0;
                SalesCase2Amount = 0;

                SalesTotalBase = 0;
                SalesTotalAmount = 0;

                SalesCase1Base = 0;
                SalesCase1Amount = 0;

                SalesCase0Base = 0;
                SalesCase0Amount = 0;
            }

            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
            {
                switch (tag)
                {
                    case 0:
                        // Each tag reads its own pair of columns, first the base and then the
                        // amount.
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611))))
                        {
                            SalesCase0Base = SalesCase0Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544))))
                        {
                            SalesCase0Amount = SalesCase0Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544)));
                        }
                        break;
                    case 1:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467))))
                        {
                            SalesCase1Base = SalesCase1Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390))))
                        {
                            SalesCase1Amount = SalesCase1Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390)));
                        }
                        break;
                    case 2:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038))))
                        {
                            SalesCase2Base = SalesCase2Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734))))
                        {
                            SalesCase2Amount = SalesCase2Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734)));
                        }
                        break;
                    case 3:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683))))
                        {
                            SalesTotalBase = SalesTotalBase + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834))))
                        {
                            SalesTotalAmount = SalesTotalAmount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834)));
                        }
                        break;
                }
            }

            // With a zero base the handler returns without setting TotalValue, avoiding a division
            // by zero; this also covers groups where every base cell was skipped as empty.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                switch (tag)
                {
                    #region 比率
                    case 0:
                        if (SalesCase0Base == 0)
                        {
                            return;
                        }
                        else
                        {
                            // Multiplying by 100 gives a percentage, so a 0.25 ratio is shown as
                            // 25.
                            e.TotalValue = ((SalesCase0Amount / SalesCase0Base) * 100);
                        }
                        break;
                    case 1:
                        if (SalesCase1Base == 0)
                        {
                            return;
                        }
                        else
                        {
                            e.TotalValue = ((SalesCase1Amount / SalesCase1Base) * 100);
                        }
                        break;
                    case 2:
                        if (SalesCase2Base == 0)
                        {
                            return;
                        }
                        else
                        {
                            e.TotalValue = ((SalesCase2Amount / SalesCase2Base) * 100);
                        }
                        break;
                    case 3:
                        if (SalesTotalBase == 0)
                        {
                            return;
                        }
                        else
                        {
                            e.TotalValue = ((SalesTotalAmount / SalesTotalBase) * 100);
                        }
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Cost summary handler, with the same three phases and zero-base rule as the sales
        /// handler. Its tags read the same four column pairs as the sales handler, but in a
        /// different order: the pair that sales uses for tag 2 is cost's tag 0, and sales' tag 0
        /// pair is cost's tag 3.
        /// </summary>
        private void CalculateCostSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int tag = Convert.ToInt32(((DevExpress.XtraGrid.GridSummaryItem)e.Item).Tag);
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Resets every cost accumulator, with the same ordering rule as the sales Start phase.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                CostCase0Base = 0;
                CostCase0Amount = 0;

                CostCase1Base = 0;
                CostCase1Amount = 0;

                CostCase2Base = 0;
                CostCase2Amount = 0;

                CostTotalBase = 0;
                CostTotalAmount = 0;
            }

            // Rows whose cells are in NULL are skipped; any other cell value must be convertible
            // to double.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
            {
                switch (tag)
                {
                    case 0:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038))))
                        {
                            CostCase0Base = CostCase0Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734))))
                        {
                            CostCase0Amount = CostCase0Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734)));
                        }
                        break;
                    case 1:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683))))
                        {
                            CostCase1Base = CostCase1Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834))))
                        {
                            CostCase1Amount = CostCase1Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834)));
                        }
                        break;
                    case 2:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467))))
                        {
                            CostCase2Base = CostCase2Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390))))
                        {
                            CostCase2Amount = CostCase2Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390)));
                        }
                        break;
                    case 3:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611))))
                        {
                            CostTotalBase = CostTotalBase + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544))))
                        {
                            CostTotalAmount = CostTotalAmount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544)));
                        }
                        break;
                }
            }

            // A zero base leaves TotalValue unset instead of dividing.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                switch (tag)
                {
                    #region 比率
                    case 0:
                        // The return on a zero base comes before the assignment on the same line,
                        // so the assignment runs only when the base is non-zero.
                        if (CostCase0Base == 0) return; e.TotalValue = ((CostCase0Amount / CostCase0Base) * 100);
                        break;
                    case 1:
                        if (CostCase1Base == 0) return; e.TotalValue = ((CostCase1Amount / CostCase1Base) * 100);
                        break;
                    case 2:
                        if (CostCase2Base == 0) return; e.TotalValue = ((CostCase2Amount / CostCase2Base) * 100);
                        break;
                    case 3:
                        if (CostTotalBase == 0) return; e.TotalValue = ((CostTotalAmount / CostTotalBase) * 100);
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Profit summary handler. It reads exactly the same column pair for each tag as the cost
        /// handler and keeps its own eight fields, so the profit and cost footers can be computed
        /// independently.
        /// </summary>
        private void CalculateProfitSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int tag = Convert.ToInt32(((DevExpress.XtraGrid.GridSummaryItem)e.Item).Tag);
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Zeroes all profit sums at the start of each summary pass for this grid.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                ProfitCase0Base = 0;
                ProfitCase0Amount = 0;

                ProfitCase1Base = 0;
                ProfitCase1Amount = 0;

                ProfitCase2Base = 0;
                ProfitCase2Amount = 0;

                ProfitTotalBase = 0;
                ProfitTotalAmount = 0;
            }

            // Per-row accumulation; empty cells (values in NULL) contribute nothing.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
            {
                switch (tag)
                {
                    case 0:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038))))
                        {
                            ProfitCase0Base = ProfitCase0Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312038)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734))))
                        {
                            ProfitCase0Amount = ProfitCase0Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312734)));
                        }
                        break;
                    case 1:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683))))
                        {
                            ProfitCase1Base = ProfitCase1Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312683)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834))))
                        {
                            ProfitCase1Amount = ProfitCase1Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312834)));
                        }
                        break;
                    case 2:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467))))
                        {
                            ProfitCase2Base = ProfitCase2Base + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312467)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390))))
                        {
                            ProfitCase2Amount = ProfitCase2Amount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312390)));
                        }
                        break;
                    case 3:
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611))))
                        {
                            ProfitTotalBase = ProfitTotalBase + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312611)));
                        }
                        if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544))))
                        {
                            ProfitTotalAmount = ProfitTotalAmount + Convert.ToDouble(view.GetRowCellValue(e.RowHandle, StringResolver.bt(-999312544)));
                        }
                        break;
                }
            }

            // The result is amount / base * 100; when the base is zero, no value is set.
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                switch (tag)
                {
                    #region 比率
                    case 0:
                        if (ProfitCase0Base == 0) return; e.TotalValue = ((ProfitCase0Amount / ProfitCase0Base) * 100);
                        break;
                    case 1:
                        if (ProfitCase1Base == 0) return; e.TotalValue = ((ProfitCase1Amount / ProfitCase1Base) * 100);
                        break;
                    case 2:
                        if (ProfitCase2Base == 0) return; e.TotalValue = ((ProfitCase2Amount / ProfitCase2Base) * 100);
                        break;
                    case 3:
                        if (ProfitTotalBase == 0) return; e.TotalValue = ((ProfitTotalAmount / ProfitTotalBase) * 100);
                        break;
                    #endregion
                }
            }
        }
        #endregion

        /// <summary>
        /// Sends SalesGrid to ShowPrint together with a string resolved at run time.
        /// </summary>
        private void PrintSalesGrid(object sender, EventArgs e)
        {
            ShowPrint(SalesGrid, StringResolver.bt(-999309731));
        }

        /// <summary>
        /// Sends CostGrid to ShowPrint together with its own resolved string.
        /// </summary>
        private void PrintCostGrid(object sender, EventArgs e)
        {
            ShowPrint(CostGrid, StringResolver.bt(-999309316));
        }

        /// <summary>
        /// Sends ProfitGrid to ShowPrint together with its own resolved string.
        /// </summary>
        private void PrintProfitGrid(object sender, EventArgs e)
        {
            ShowPrint(ProfitGrid, StringResolver.bt(-999309551));
        }

        //匯出
        private void ExportSummaryToExcel(object sender, EventArgs e)
        {
            // Passes ToExcel a resolved string and the summary grid; each export handler below
            // differs only in the string and the grid.
            ToExcel(StringResolver.bt(-999310158), SummaryGrid);
        }

        //匯出
        private void ExportSalesToExcel(object sender, EventArgs e)
        {
            // Exports the sales grid.
            ToExcel(StringResolver.bt(-999310112), SalesGrid);
        }

        //匯出
        private void ExportCostToExcel(object sender, EventArgs e)
        {
            // Exports the cost grid.
            ToExcel(StringResolver.bt(-999310140), CostGrid);
        }

        //匯出
        private void ExportProfitToExcel(object sender, EventArgs e)
        {
            // Exports the profit grid.
            ToExcel(StringResolver.bt(-999310291), ProfitGrid);
        }

        //匯出
        private void ExportMasterToExcel(object sender, EventArgs e)
        {
            // Exports the master grid; its data is bound by RebindWarehouseReport.
            ToExcel(StringResolver.bt(-999309917), MasterGrid);
        }


        #region -----查詢-----
        /// <summary>
        /// Entry point for a query run; it refuses to query until a group is chosen, because the
        /// group value becomes an integer SQL parameter.
        /// </summary>
        private void OnRunClick(object sender, EventArgs e)
        {
            // An EditValue found in NULL counts as no selection; a message box is shown and
            // nothing is loaded or cleared.
            if (NULL.Contains(GroupLookUp.EditValue))
            {
                System.Windows.Forms.MessageBox.Show(StringResolver.bt(-999310232));
                return;
            }

            RebindWarehouseReport();
        }

        /// <summary>
        /// Rebuilds the master/detail binding from scratch, so that data from a previous run cannot
        /// carry over.
        /// </summary>
        private void RebindWarehouseReport()
        {
            // Detaching both grids and removing the level-tree node first keeps the grids from
            // showing tables that are about to be cleared.
            MasterGrid.DataSource = null;
            MasterGrid.LevelTree.Nodes.Clear();
            DetailGrid.DataSource = null;
            // Relations must be removed before the tables' constraints and the tables themselves,
            // because a DataRelation holds constraints on both tables and blocks their removal.
            warehouseReportData.Relations.Clear();

            // IndexOf returns -1 on the first run, when the tables do not exist yet, so the
            // constraint clearing is skipped then.
            if (warehouseReportData.Tables.IndexOf(warehouseMasterTableName) >= 0)
            {
                warehouseReportData.Tables[warehouseMasterTableName].Constraints.Clear();
            }

            if (warehouseReportData.Tables.IndexOf(warehouseDetailTableName) >= 0)
            {
                warehouseReportData.Tables[warehouseDetailTableName].Constraints.Clear();
            }

            warehouseReportData.Tables.Clear();
            // LoadWarehouseReportData is handed to ShowLoading, and the code below expects the
            // DataSet to be filled once ShowLoading returns.
            ShowLoading(LoadWarehouseReportData);

            //Master, Child Relation
            if (warehouseReportData.Tables.Count > 1)
            {
                // Fill names result sets in order (Table, Table1 and so on), so the query's first
                // result set becomes the detail table and its second the master table.
                warehouseReportData.Tables[0].TableName = warehouseDetailTableName;
                warehouseReportData.Tables[1].TableName = warehouseMasterTableName;

                // Links master to detail on the column of the same name in both tables. By default
                // this adds a unique constraint on the master column and a foreign key on the
                // detail column, so a duplicate master key or an orphan detail key makes Add
                // throw.
                warehouseReportData.Relations.Add(StringResolver.bt(-999313291), warehouseReportData.Tables[warehouseMasterTableName].Columns[StringResolver.bt(-999312926)],
                                            warehouseReportData.Tables[warehouseDetailTableName].Columns[StringResolver.bt(-999312926)]);

                MasterGrid.DataSource = warehouseReportData.Tables[warehouseMasterTableName];
                DetailGrid.DataSource = warehouseReportData.Tables[warehouseDetailTableName];

                // The level-tree node name must equal the relation name so that the grid shows
                // DetailLevelView for each master row's child rows.
                MasterGrid.LevelTree.Nodes.Add(StringResolver.bt(-999313291), DetailLevelView);
            }
        }


        /// <summary>
        /// Runs the report query and fills warehouseReportData, which RebindWarehouseReport has
        /// just emptied.
        /// </summary>
        private void LoadWarehouseReportData()
        {
            using (SqlCommand sqlComm = new SqlCommand(string.Empty, Conn))//SQL語法綁定參數
            {
                // The timeout is in seconds, so 1200 allows a long-running query up to 20 minutes
                // before it fails.
                sqlComm.CommandTimeout = 1200;

                // The date range and group come straight from the editors' EditValue, so the dates
                // must be set; a null value is not turned into DBNull here.
                sqlComm.Parameters.Add(StringResolver.bt(-999313261), SqlDbType.DateTime).Value = StartDate.EditValue;
                sqlComm.Parameters.Add(StringResolver.bt(-999313155), SqlDbType.DateTime).Value = EndDate.EditValue;
                sqlComm.Parameters.Add(StringResolver.bt(-999310286), SqlDbType.Int).Value = GroupLookUp.EditValue;
                // The SQL text is read from the resources under a fixed culture, so the same
                // command text is used whatever culture the user runs.
                sqlComm.CommandText = Resources.ResourceManager.GetString(StringResolver.bt(-999310336), CultureInfo.GetCultureInfo(StringResolver.bt(-999313372)));


                using (SqlDataAdapter sqlDa = new SqlDataAdapter(sqlComm))
                {
                    try
                    {
                        // Each result set returned by the command is added to the DataSet as a new
                        // table.
                        sqlDa.Fill(warehouseReportData);
                    }
                    catch (SqlException sqlEx)
                    {
                        // On a SQL error the command is cleared and disposed, and the server
                        // message is passed to SetOrShowErrMsg after a fixed prefix. The method
                        // then returns and leaves any tables already filled in the DataSet, which
                        // RebindWarehouseReport uses only if there are at least two.
                        sqlComm.Parameters.Clear();
                        sqlComm.Dispose();

                        SetOrShowErrMsg(StringResolver.bt(-999313352) + sqlEx.Message); return;
                    }

                    sqlComm.Dispose();
                    sqlDa.Dispose();
                }
            }
        }
        #endregion



        /// <summary>
        /// Sets the key column's header in both banded views to the visible text of the group
        /// selector, so the headers name the grouping currently chosen.
        /// </summary>
        private void UpdateColumnCaptions(object sender, EventArgs e)
        {
            MasterBandedView.Columns[StringResolver.bt(-999312926)].Caption = GroupLookUp.Text;
            DetailBandedView.Columns[StringResolver.bt(-999312926)].Caption = GroupLookUp.Text;
        }

        /// <summary>
        /// Disposes the designer component container when called with disposing set to true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Components != null)
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
