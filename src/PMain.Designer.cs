using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Sto_Product_RepALL
{
    partial class PMain
    {
        private System.ComponentModel.IContainer Components = null;

        #region 欄位
        static readonly string[] 產品欄 = { "xID", "項次", "品名" };
        static readonly string[] 料號欄 = { "Other_Col1", "Other_Col2", "Other_Col3", "Other_Col4", "Other_Col5" };
        static readonly string[] 全部數字欄 =
        {
            "內銷數量", "內銷金額", "內銷單價", "內銷成本", "內銷單位成本", "內銷毛利", "內銷毛利率",
            "外銷數量", "外銷金額", "外銷單價", "外銷成本", "外銷單位成本", "外銷毛利", "外銷毛利率",
            "內部數量", "內部金額", "內部單價", "內部成本", "內部單位成本", "內部毛利", "內部毛利率",
            "合計數量", "合計金額", "合計單價", "合計成本", "合計單位成本", "合計毛利", "合計毛利率", "庫存數量"
        };
        static readonly string[] 數字欄 =
        {
            "內銷金額", "內銷成本", "內銷毛利", "內銷毛利率",
            "外銷數量", "外銷金額", "外銷成本", "外銷毛利", "外銷毛利率",
            "內部數量", "內部金額", "內部成本", "內部毛利", "內部毛利率",
            "合計數量", "合計金額", "合計成本", "合計毛利", "合計毛利率"
        };
        static readonly string[] 異動欄 = { "請領", "其它請領", "盤盈虧", "其它盈虧", "事務_退料", "事務_報廢", "緩衝前倉", "緩衝後倉", "備貨倉" };
        static readonly string[] 分數欄 = { "F5公式项数合计", "F5公式项数减分合计", "F7公式项数合计", "F7公式项数减分合计", "得分合计", "减分合计", "合计", "加+班得分" };
        static readonly string[] 分數彙總欄 = { "F5公式项数合计", "F7公式项数合计", "得分合计", "合计" };
        #endregion

        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            this.summaryBand = new GridBand { Name = "summaryBand", Caption = "市場料號" };
            this.detailBand = new GridBand { Name = "detailBand", Caption = "市場料號" };
            this.nestedBand = new GridBand { Name = "nestedBand", Caption = "市場料號" };
            this.SalesGridView = NewView("SalesGridView", summaryBand, 產品欄, 料號欄, 全部數字欄, 異動欄);
            this.childBandView = NewView("bandedGridView4_1", nestedBand, 產品欄, new[] { "倉庫" }, 料號欄, 全部數字欄, 異動欄, 分數欄);
            this.detailBandView = NewView("detailBandView", detailBand, 產品欄, new[] { "倉庫" }, 料號欄, 全部數字欄, 異動欄, 分數欄);
            this.SummaryGridView = NewView("SummaryGridView", null, new[] { "xID", "品名" }, 數字欄, 分數欄);
            this.subBandView = NewView("bandedGridView6_1", null, 產品欄, new[] { "倉庫" }, 數字欄, 異動欄, 分數欄);
            this.ProfitGridView = NewView("ProfitGridView", null, new[] { "項次", "類別名稱" }, 數字欄);
            this.thirdLevelBandView = NewView("bandedGridView5_1", null, 產品欄, 數字欄, 異動欄);
            this.MasterBandedView = NewView("MasterBandedView", null, new[] { "Other_Col", "品名" }, 數字欄, 分數欄);
            this.DetailLevelView = NewView("DetailLevelView", null, new[] { "Other_Col", "日期" }, 數字欄, 分數欄);
            this.DetailBandedView = NewView("DetailBandedView", null, new[] { "Other_Col", "日期" }, 數字欄, 分數欄);

            // 自訂彙總: 毛利率 = 毛利 / 金額, 分數 = 減分 / 得分
            AddSummaries(SalesGridView, CalculateSalesSummary, "內部毛利率", "外銷毛利率", "內銷毛利率", "合計毛利率");
            AddSummaries(detailBandView, CalculateCostSummary, "內銷毛利率", "合計毛利率", "外銷毛利率", "內部毛利率");
            AddSummaries(ProfitGridView, CalculateProfitSummary, "內銷毛利率", "合計毛利率", "外銷毛利率", "內部毛利率");
            AddSummaries(SummaryGridView, CalculateSetACustomSummary, 分數彙總欄);
            AddSummaries(subBandView, CalculateSetBCustomSummary, 分數彙總欄);
            AddSummaries(MasterBandedView, CalculateSetCCustomSummary, 分數彙總欄);
            AddSummaries(DetailLevelView, CalculateSetDCustomSummary, 分數彙總欄);
            AddSummaries(DetailBandedView, CalculateSetECustomSummary, 分數彙總欄);

            this.SalesGrid = NewGrid("SalesGrid", SalesGridView, childBandView);
            this.CostGrid = NewGrid("CostGrid", detailBandView);
            this.SummaryGrid = NewGrid("SummaryGrid", SummaryGridView, subBandView);
            this.ProfitGrid = NewGrid("ProfitGrid", ProfitGridView, thirdLevelBandView);
            this.MasterGrid = NewGrid("MasterGrid", MasterBandedView, DetailLevelView);
            this.DetailGrid = NewGrid("DetailGrid", DetailBandedView);
            this.SalesGridView.LeftCoordChanged += new EventHandler(this.SyncSalesGridLeftCoord);
            this.SummaryGridView.LeftCoordChanged += new EventHandler(this.SyncSummaryGridLeftCoord);
            this.ProfitGridView.LeftCoordChanged += new EventHandler(this.SyncProfitGridLeftCoord);

            // 查詢條件
            this.StartDate = new DateEdit { Name = "StartDate", Width = 110 };
            this.EndDate = new DateEdit { Name = "EndDate", Width = 110 };
            this.warehouseTextEdit = new TextEdit { Name = "warehouseTextEdit", Width = 200, ReadOnly = true };
            this.chooseButton = new SimpleButton { Name = "chooseButton", Text = "選擇倉庫", AutoSize = true };
            this.clearButton = new SimpleButton { Name = "clearButton", Text = "清除", AutoSize = true };
            this.periodCombo = new ComboBoxEdit { Name = "periodCombo", Width = 70 };
            this.periodCombo.Properties.Items.AddRange(new object[] { "數量", "金額" });
            this.refreshButton = new SimpleButton { Name = "refreshButton", Text = "查詢", AutoSize = true };
            this.exportButton = new DropDownButton { Name = "exportButton", Text = "匯出", AutoSize = true };
            this.exportButton.DropDownControl = NewMenu(
                "銷貨表", new EventHandler(this.ExportSalesToExcel), "成本表", new EventHandler(this.ExportCostToExcel),
                "彙總表", new EventHandler(this.ExportSummaryToExcel), "毛利表", new EventHandler(this.ExportProfitToExcel),
                "倉庫明細表", new EventHandler(this.ExportMasterToExcel));
            this.printButton = new DropDownButton { Name = "printButton", Text = "列印", AutoSize = true };
            this.printButton.DropDownControl = NewMenu(
                "銷貨報表", new EventHandler(this.PrintSalesGrid), "成本報表", new EventHandler(this.PrintCostGrid),
                "毛利報表", new EventHandler(this.PrintProfitGrid));
            this.GroupLookUp = new LookUpEdit { Name = "GroupLookUp", Width = 150 };
            this.GroupLookUp.Properties.ValueMember = "倉庫編號";
            this.GroupLookUp.Properties.DisplayMember = "warehouse_name";
            this.searchButton = new SimpleButton { Name = "searchButton", Text = "倉庫查詢", AutoSize = true };
            this.chooseButton.Click += new EventHandler(this.OnChooseWarehousesClick);
            this.refreshButton.Click += new EventHandler(this.OnRefreshClick);
            this.searchButton.Click += new EventHandler(this.OnRunClick);
            this.periodCombo.SelectedIndexChanged += new EventHandler(this.ApplyColumnVisibility);
            this.GroupLookUp.EditValueChanged += new EventHandler(this.UpdateColumnCaptions);

            this.conditionPanel = new FlowLayoutPanel { Name = "conditionPanel", Dock = DockStyle.Top, Height = 64 };
            this.conditionPanel.Controls.AddRange(new Control[]
            {
                NewLabel("日期"), StartDate, NewLabel("~"), EndDate, NewLabel("倉庫"), warehouseTextEdit, chooseButton, clearButton,
                periodCombo, refreshButton, exportButton, printButton, NewLabel("倉庫明細"), GroupLookUp, searchButton
            });

            // 報表頁
            this.DetailGrid.Dock = DockStyle.Bottom;
            this.DetailGrid.Height = 220;
            this.reportTabs = new TabControl { Name = "reportTabs", Dock = DockStyle.Fill };
            this.reportTabs.TabPages.Add(NewPage("銷貨", SalesGrid));
            this.reportTabs.TabPages.Add(NewPage("成本", CostGrid));
            this.reportTabs.TabPages.Add(NewPage("彙總", SummaryGrid));
            this.reportTabs.TabPages.Add(NewPage("毛利", ProfitGrid));
            this.reportTabs.TabPages.Add(NewPage("倉庫", MasterGrid, DetailGrid));

            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.Controls.Add(this.reportTabs);
            this.Controls.Add(this.conditionPanel);
            this.Name = "PMain";
            this.Text = "產品進銷存報表";
            this.Load += new EventHandler(this.OnFormLoad);
            this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
        }

        private static BandedGridView NewView(string name, GridBand band, params string[][] fieldGroups)
        {
            BandedGridView view = new BandedGridView { Name = name };
            foreach (string[] fields in fieldGroups)
            {
                foreach (string field in fields)
                {
                    BandedGridColumn column = new BandedGridColumn { Name = "col" + field, FieldName = field, Visible = true };
                    view.Columns.Add(column);
                    if (band != null && fields == 料號欄)
                        band.Columns.Add(column);
                }
            }
            if (band != null)
                view.Bands.Add(band);
            return view;
        }

        private static void AddSummaries(GridView view, CustomSummaryEventHandler handler, params string[] fieldsByTag)
        {
            for (int tag = 0; tag < fieldsByTag.Length; tag++)
                view.Columns[fieldsByTag[tag]].Summary.Add(new GridColumnSummaryItem(SummaryItemType.Custom, fieldsByTag[tag], "{0:0.00}", tag));
            view.CustomSummaryCalculate += handler;
        }

        private static GridControl NewGrid(string name, GridView mainView, GridView levelView = null)
        {
            GridControl grid = new GridControl { Name = name, Dock = DockStyle.Fill };
            grid.MainView = mainView;
            if (levelView != null)
                grid.Views.Add(levelView);
            return grid;
        }

        private static ContextMenuStrip NewMenu(params object[] textsAndHandlers)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            for (int i = 0; i < textsAndHandlers.Length; i += 2)
                menu.Items.Add((string)textsAndHandlers[i], null, (EventHandler)textsAndHandlers[i + 1]);
            return menu;
        }

        private static Label NewLabel(string text)
        {
            return new Label { Text = text, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        }

        private static TabPage NewPage(string text, params Control[] grids)
        {
            TabPage page = new TabPage(text);
            page.Controls.AddRange(grids);
            return page;
        }

        private GridControl SalesGrid;
        private BandedGridView SalesGridView;
        private BandedGridView childBandView;
        private GridBand summaryBand;
        private GridControl CostGrid;
        private BandedGridView detailBandView;
        private GridBand detailBand;
        private GridBand nestedBand;
        private GridControl SummaryGrid;
        private BandedGridView SummaryGridView;
        private BandedGridView subBandView;
        private GridControl ProfitGrid;
        private BandedGridView ProfitGridView;
        private BandedGridView thirdLevelBandView;
        private GridControl MasterGrid;
        private BandedGridView MasterBandedView;
        private BandedGridView DetailLevelView;
        private GridControl DetailGrid;
        private BandedGridView DetailBandedView;
        private DateEdit StartDate;
        private DateEdit EndDate;
        private TextEdit warehouseTextEdit;
        private SimpleButton chooseButton;
        private SimpleButton clearButton;
        private ComboBoxEdit periodCombo;
        private SimpleButton refreshButton;
        private DropDownButton exportButton;
        private DropDownButton printButton;
        private LookUpEdit GroupLookUp;
        private SimpleButton searchButton;
        private FlowLayoutPanel conditionPanel;
        private TabControl reportTabs;
    }
}
