/*
 * Runs a date- and warehouse-filtered report query and shows its result sets as linked
 * master-detail grids, with copy-to-clipboard and value-based cell colouring in every grid view.
 * OnFormLoad sets a default date range, loads the warehouse lookup and applies column captions.
 * Each Refresh goes through ReloadGrids, which empties the shared reportData, runs LoadReportData
 * via ShowLoading, then renames the tables, links them with relations, binds the four grids and
 * re-applies captions. The warehouse dialog only changes warehouseIds and the display text, and
 * the next refresh passes them to the query.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using PluginInterface;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Globalization;
namespace Sto_Product_RepALL
{
    public partial class PMain : FormPlugin
    {
        #region Data Member
        /// <summary>
        /// Shared by the report result sets, the warehouse lookup table and the "dstemp" caption
        /// table, so clearing its tables affects all of them.
        /// </summary>
        DataSet reportData = new DataSet();

        /// <summary>
        /// These four names are given to the first four result sets by position in ReloadGrids; the
        /// relations and grid bindings refer to them.
        /// </summary>
        string masterTableName = "Table";
        string detailTableName = "Table1";
        string thirdTableName = "Table2";
        string subTableName = "Table3";
        /// <summary>
        /// Comma-separated warehouse ids from the chooser dialog; empty means no filter and is sent
        /// to the query as NULL.
        /// </summary>
        string warehouseIds = string.Empty;
        /// <summary>
        /// Name of the table the warehouse lookup is filled into and bound from in OnFormLoad.
        /// </summary>
        string lookupTableName = "tHEAD";
        string warehouseMasterTableName = "dsReport";
        string warehouseDetailTableName = "dstemp";
        DataSet warehouseReportData = new DataSet();
        #endregion

        public PMain()
        {
            // Must run before the handlers are attached, because the buttons and grid views it
            // creates are used right below.
            InitializeComponent();

            // Button影像載入
            refreshButton.Image = (Image)_static.rm.GetObject("btnList.Image");
            exportButton.Image = (Image)_static.rm.GetObject("sbtprint.Image");
            printButton.Image = (Image)_static.rm.GetObject("sbtprint.Image");
            chooseButton.Image = (Image)_static.rm.GetObject("sbtprint.Image");
            clearButton.Image = (Image)_static.rm.GetObject("sbtprint.Image");
            searchButton.Image = (Image)_static.rm.GetObject("sbtprint.Image");

            // All ten views share the same three handlers, so copying, selection highlighting and
            // clearing the selection on focus loss behave the same at every grid level.
            SalesGridView.KeyDown += OnViewKeyDown;
            SalesGridView.CustomDrawCell += OnViewCustomDrawCell;
            SalesGridView.LostFocus += OnViewLostFocus;

            childBandView.KeyDown += OnViewKeyDown;
            childBandView.CustomDrawCell += OnViewCustomDrawCell;
            childBandView.LostFocus += OnViewLostFocus;

            detailBandView.KeyDown += OnViewKeyDown;
            detailBandView.CustomDrawCell += OnViewCustomDrawCell;
            detailBandView.LostFocus += OnViewLostFocus;

            SummaryGridView.KeyDown += OnViewKeyDown;
            SummaryGridView.CustomDrawCell += OnViewCustomDrawCell;
            SummaryGridView.LostFocus += OnViewLostFocus;

            subBandView.KeyDown += OnViewKeyDown;
            subBandView.CustomDrawCell += OnViewCustomDrawCell;
            subBandView.LostFocus += OnViewLostFocus;

            ProfitGridView.KeyDown += OnViewKeyDown;
            ProfitGridView.CustomDrawCell += OnViewCustomDrawCell;
            ProfitGridView.LostFocus += OnViewLostFocus;

            thirdLevelBandView.KeyDown += OnViewKeyDown;
            thirdLevelBandView.CustomDrawCell += OnViewCustomDrawCell;
            thirdLevelBandView.LostFocus += OnViewLostFocus;

            MasterBandedView.KeyDown += OnViewKeyDown;
            MasterBandedView.CustomDrawCell += OnViewCustomDrawCell;
            MasterBandedView.LostFocus += OnViewLostFocus;

            DetailLevelView.KeyDown += OnViewKeyDown;
            DetailLevelView.CustomDrawCell += OnViewCustomDrawCell;
            DetailLevelView.LostFocus += OnViewLostFocus;

            DetailBandedView.KeyDown += OnViewKeyDown;
            DetailBandedView.CustomDrawCell += OnViewCustomDrawCell;
            DetailBandedView.LostFocus += OnViewLostFocus;
        }
        #region
        /// <summary>
        /// Dropping the selection when a view loses focus keeps earlier selections from remaining
        /// selected for a later Ctrl+C in that view.
        /// </summary>
        private void OnViewLostFocus(object sender, EventArgs e)
        {
            (sender as GridView).ClearSelection();
        }

        /// <summary>
        /// Builds spreadsheet-style text from the formatted display values: cells of a selected row
        /// are joined by tabs and rows by CRLF. A separator is only prepended once the accumulated
        /// text is non-empty, so two rows with cells 1,2 and 3 give "1\t2\r\n3". An empty selection
        /// returns an empty string.
        /// </summary>
        private string BuildSelectedCellsText(GridView gv)
        {
            string lineColText;
            string CTabChar = "\t";
            string CLineFeedChar = "\r\n";

            string stringToClipboard = string.Empty;
            for (int i = 0; i < gv.SelectedRowsCount; i++)
            {
                int iRowHandle = gv.GetSelectedRows()[i];   
                lineColText = string.Empty;
                foreach (GridColumn col in gv.GetSelectedCells(iRowHandle))
                {
                    lineColText += (lineColText != string.Empty ? CTabChar : string.Empty) + gv.GetRowCellDisplayText(iRowHandle, col);
                }
                stringToClipboard += (stringToClipboard != string.Empty ? CLineFeedChar : string.Empty) + lineColText;
            }
            return stringToClipboard;
        }

        private void OnViewKeyDown(object sender, KeyEventArgs e)
        {
            GridView gv = sender as GridView;
            // Ctrl+C and Ctrl+Insert both copy.
            if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert))
            {
                // Skipped while a cell editor is open so the editor handles the keys itself;
                // otherwise Handled stops further processing of the key.
                if (!gv.IsEditing)
                {
                    Clipboard.SetDataObject(BuildSelectedCellsText(gv));
                    e.Handled = true;
                }
            }
        }

        private void OnViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView gv = sender as GridView;
            // Selected cells in the focused view are drawn blue on white and the method returns
            // early, so the value colours below never hide the selection.
            if (gv.IsFocusedView && gv.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
                return;
            }
            //主料請領,其它請領,盤盈虧,其它盈虧
            if (e.Column.FieldName == "請領" || e.Column.FieldName == "其它請領" || e.Column.FieldName == "盤盈虧" || e.Column.FieldName == "其它盈虧")
            {
                // Positive values are tested unrounded, so 0.00001 turns green. Negatives are
                // rounded to 4 decimals first, so -0.00001 becomes 0 and stays uncoloured while
                // -0.5 turns pink. Values contained in NULL are skipped before conversion.
                if (!NULL.Contains(e.CellValue) && Convert.ToDecimal(e.CellValue) > 0)
                {
                    e.Appearance.BackColor = Color.PaleGreen;
                }
                else if (!NULL.Contains(e.CellValue) && Math.Round(Convert.ToDecimal(e.CellValue), 4) < 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 192, 192);
                }
            }
            // Same positive/negative colouring for the category columns, but in light yellow and
            // with negatives rounded to 2 decimals, so -0.004 rounds to 0 and is left uncoloured.
            if (e.Column.FieldName == "事務_退料" || e.Column.FieldName == "事務_報廢" || e.Column.FieldName == "事務_撥補" || e.Column.FieldName == "事務_借料" || e.Column.FieldName == "攤提_測試專案投叩" || e.Column.FieldName == "攤提_報缺攤提領" || e.Column.FieldName == "攤提_攤提IL料" || e.Column.FieldName == "攤提_攤提交貨" || e.Column.FieldName == "上殻_上殻(0.45mmUP)" || e.Column.FieldName == "上殻_上殻(0.44~0.25)" || e.Column.FieldName == "上殻_上殻(0.25mm)" || e.Column.FieldName == "上殻_上殻(無法分類)" || e.Column.FieldName == "皮料_100-15.24" || e.Column.FieldName == "皮料_101.6-15.24" || e.Column.FieldName == "皮料_120-15.24" || e.Column.FieldName == "皮料_101.6-16.51" || e.Column.FieldName == "皮料_104.02-18.135" || e.Column.FieldName == "皮料_120-16.51" || e.Column.FieldName == "皮料_120-18.03" || e.Column.FieldName == "皮料_127-19.05" || e.Column.FieldName == "皮料_127-27.9" || e.Column.FieldName == "皮料_102-100.1" || e.Column.FieldName == "皮料_120-155" || e.Column.FieldName == "皮料_120-160" || e.Column.FieldName == "皮料_140-183" || e.Column.FieldName == "皮料_150-150")
            {
                if (!NULL.Contains(e.CellValue) && Convert.ToDecimal(e.CellValue) > 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                }
                else if (!NULL.Contains(e.CellValue) && Math.Round(Convert.ToDecimal(e.CellValue), 2) < 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 192, 192);
                }
            }
            // The three warehouse columns are marked for any value not contained in NULL, whatever
            // its sign.
            if (e.Column.FieldName == "緩衝前倉" || e.Column.FieldName == "緩衝後倉" || e.Column.FieldName == "備貨倉")
            {
                if (!NULL.Contains(e.CellValue))
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills reportData from the query text stored in the resources under "ReportQuery", read
        /// with the zh-TW culture. The adapter adds one table per result set, named "Table",
        /// "Table1" and so on, which ReloadGrids then renames by position.
        /// </summary>
        private void LoadReportData()
        {
            SqlCommand cn = new SqlCommand(string.Empty, base.Conn);
            // CommandTimeout is in seconds, so the query may run for up to 20 minutes.
            cn.CommandTimeout = 1200;
            cn.Parameters.Add("日期start", SqlDbType.DateTime).Value = this.StartDate.EditValue;
            cn.Parameters.Add("日期end", SqlDbType.DateTime).Value = this.EndDate.EditValue;

            if (this.warehouseIds == string.Empty)
            {
                // An empty id list is sent as NULL rather than as an empty string.
                cn.Parameters.Add("倉庫代號", SqlDbType.VarChar, 200).Value = DBNull.Value;
            }
            else
            {
                cn.Parameters.Add("倉庫代號", SqlDbType.VarChar, 200).Value = this.warehouseIds;
            }

            cn.CommandText = Resources.ResourceManager.GetString("ReportQuery", CultureInfo.GetCultureInfo("zh-TW"));

            SqlDataAdapter da = new SqlDataAdapter(cn);
            try
            {
                da.Fill(reportData);
            }
            catch (SqlException exp)
            {
                cn.Parameters.Clear();
                cn.Dispose();
                // On a SQL error the message is shown and the method returns, so ReloadGrids finds
                // fewer tables than it needs and leaves the grids unbound.
                SetOrShowErrMsg("檔案內SQL有誤請檢查!!\r\n" + exp.Message);
                return;
            }
            cn.Dispose();
            da.Dispose();
        }

        /// <summary>
        /// Order matters here: grids are detached first so they no longer point at tables being
        /// removed, and relations and constraints are cleared before the tables, because
        /// Relations.Add below creates unique and foreign-key constraints that tie the tables
        /// together.
        /// </summary>
        private void ReloadGrids()
        {
            this.SalesGrid.DataSource = null;
            this.SalesGrid.LevelTree.Nodes.Clear();
            this.CostGrid.DataSource = null;
            this.SummaryGrid.DataSource = null;
            this.SummaryGrid.LevelTree.Nodes.Clear();
            this.ProfitGrid.DataSource = null;
            this.ProfitGrid.LevelTree.Nodes.Clear();
            reportData.Relations.Clear();
            if (reportData.Tables.IndexOf(masterTableName) >= 0)
                reportData.Tables[masterTableName].Constraints.Clear();
            if (reportData.Tables.IndexOf(detailTableName) >= 0)
                reportData.Tables[detailTableName].Constraints.Clear();
            if (reportData.Tables.IndexOf(subTableName) >= 0)
                reportData.Tables[subTableName].Constraints.Clear();
            if (reportData.Tables.IndexOf(thirdTableName) >= 0)
                reportData.Tables[thirdTableName].Constraints.Clear();
            reportData.Tables.Clear();
            ShowLoading(this.LoadReportData);
            // At least four result sets are needed; with fewer the grids stay empty, but captions
            // are still applied.
            if (reportData.Tables.Count > 3)
            {
                reportData.Tables[0].TableName = masterTableName;
                reportData.Tables[1].TableName = detailTableName;
                reportData.Tables[2].TableName = thirdTableName;
                reportData.Tables[3].TableName = subTableName;

                // Relations.Add creates the constraints by default, so parent key values (xID in
                // master and sub, 項次 in third) must be unique and each non-null child key must
                // match a parent row, or Add throws.
                reportData.Relations.Add("REL_1", reportData.Tables[masterTableName].Columns["xID"], reportData.Tables[detailTableName].Columns["xID"]);
                reportData.Relations.Add("REL_2", reportData.Tables[subTableName].Columns["xID"], reportData.Tables[detailTableName].Columns["xID"]);
                reportData.Relations.Add("REL_3", reportData.Tables[thirdTableName].Columns["項次"], reportData.Tables[masterTableName].Columns["項次"]);

                this.SalesGrid.DataSource = reportData.Tables[masterTableName];
                this.CostGrid.DataSource = reportData.Tables[detailTableName];
                this.SummaryGrid.DataSource = reportData.Tables[subTableName];
                this.ProfitGrid.DataSource = reportData.Tables[thirdTableName];

                // The level-tree node names must equal the relation names for the grid to open
                // those detail views.
                this.SalesGrid.LevelTree.Nodes.Add("REL_1", this.childBandView);
                this.SummaryGrid.LevelTree.Nodes.Add("REL_2", this.subBandView);
                this.ProfitGrid.LevelTree.Nodes.Add("REL_3", this.thirdLevelBandView);
            }

            // --- 標題名稱
            this.ApplyColumnCaptions();
        }

        //設定基本table欄位
        private void ApplyColumnCaptions()
        {
            //先隱藏欄位
            for (int i = 0; i < SalesGridView.Columns.Count; i++)
            {
                // Hides columns whose field name starts with "Other_Col" and is longer than those
                // 9 characters, such as "Other_Col1"; only the ones with a caption row are shown
                // again below.
                if (SalesGridView.Columns[i].FieldName.Length > 9)
                    if (SalesGridView.Columns[i].FieldName.Substring(0, 9) == "Other_Col")
                    {
                        SalesGridView.Columns[i].VisibleIndex = -1;
                    }                  
            }

            for (int i = 0; i < childBandView.Columns.Count; i++)
            {
                if (childBandView.Columns[i].FieldName.Length > 9)
                    if (childBandView.Columns[i].FieldName.Substring(0, 9) == "Other_Col")
                    {
                        childBandView.Columns[i].VisibleIndex = -1;
                    }
            }

            for (int i = 0; i < detailBandView.Columns.Count; i++)
            {
                if (detailBandView.Columns[i].FieldName.Length > 9)
                    if (detailBandView.Columns[i].FieldName.Substring(0, 9) == "Other_Col")
                    {
                        detailBandView.Columns[i].VisibleIndex = -1;
                    }
            }

            // The caption table is filled into reportData, so each ReloadGrids clears it together
            // with the report tables and fills it again here.
            DBRes.Fill(reportData, "市場料號", "dstemp");
            // With no caption rows the bands holding these columns are hidden.
            if (reportData.Tables["dstemp"].Rows.Count == 0)
            {
                summaryBand.Visible = false;
                detailBand.Visible = false;
                nestedBand.Visible = false;
            }
            // Row i names and shows Other_Col(i+1) in all three views; with 3 rows, Other_Col1 to
            // Other_Col3 appear at visible indexes 0 to 2 and the rest stay hidden.
            for (int i = 0; i < reportData.Tables["dstemp"].Rows.Count; i++)
            {
                SalesGridView.Columns["Other_Col" + (i + 1).ToString()].Caption = reportData.Tables["dstemp"].Rows[i]["英文"].ToString();
                SalesGridView.Columns["Other_Col" + (i + 1).ToString()].VisibleIndex = i;
                childBandView.Columns["Other_Col" + (i + 1).ToString()].Caption = reportData.Tables["dstemp"].Rows[i]["英文"].ToString();
                childBandView.Columns["Other_Col" + (i + 1).ToString()].VisibleIndex = i;
                detailBandView.Columns["Other_Col" + (i + 1).ToString()].Caption = reportData.Tables["dstemp"].Rows[i]["英文"].ToString();
                detailBandView.Columns["Other_Col" + (i + 1).ToString()].VisibleIndex = i;
            }
        }

        private void OnFormLoad(object sender, System.EventArgs e)
        {
            base.SetPermissionVars();
            // Default range is the last seven days up to now.
            this.StartDate.EditValue = DateTime.Now.AddDays(-7);
            this.EndDate.EditValue = DateTime.Now;
            DBRes.Fill(reportData, "倉庫", lookupTableName);
            this.GroupLookUp.Properties.DataSource = reportData.Tables[lookupTableName];

            // Captions are applied once at load so the columns are named before any report is
            // fetched.
            this.ApplyColumnCaptions();
            this.periodCombo.SelectedIndex = 0;
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
        }
        
        /// <summary>
        /// The dialog starts from the current id list. On OK the list is rebuilt from rows whose 勾選
        /// is non-zero, but only if fewer than all rows are checked; checking all or none leaves it
        /// empty and shows "(全部)".
        /// </summary>
        private void OnChooseWarehousesClick(object sender, EventArgs e)
        {
            FChooseWarehouses f = new FChooseWarehouses();
            f.Conn = Conn;
            f.s_warehouse_ids = this.warehouseIds;
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.warehouseIds = string.Empty;
                this.warehouseTextEdit.Text = string.Empty;
                if (f.ds.Tables[f.tMainTable].Select("勾選<>0").Length < f.ds.Tables[f.tMainTable].Rows.Count)
                {
                    foreach (System.Data.DataRow dr in f.ds.Tables[f.tMainTable].Select("勾選<>0"))
                    {
                        // Each checked row adds ",'" plus its id, so ids A and B build ",'A,'B"
                        // and the Substring(1) below leaves "'A,'B"; names get ", " and lose the
                        // first two characters the same way.
                        this.warehouseIds += ",'" + dr["warehouse_id"].ToString();
                        this.warehouseTextEdit.Text += ", " + dr["warehouse_name"].ToString();
                    }
                }
                if (this.warehouseIds != string.Empty)
                {
                    this.warehouseIds = this.warehouseIds.Substring(1);
                    this.warehouseTextEdit.Text = this.warehouseTextEdit.Text.Substring(2);
                }
                else
                {
                    this.warehouseTextEdit.Text = "(全部)";
                }
            }
            // Disposed whether or not the dialog returned OK.
            f.Dispose();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            // The only shown path that reruns the query with the current dates and warehouse
            // selection.
            this.ReloadGrids();
        }

    }
}
