/*
 * Checks how the report loads: the form's opening state, the refresh that fills the sales, cost,
 * summary and profit grids, the warehouse report behind searchButton, and the warehouse-choice
 * dialog. It also covers a broken query, searching with no warehouse chosen, and data with no
 * market part numbers. Expected values are worked from Session.Seed over the default range of the
 * last seven days. Column reads a whole grid column in row order.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using Xunit;

namespace Sto_Product_RepALL.Tests
{
    /// <summary>Opening the report, refreshing it, the warehouse report and the warehouse choice.</summary>
    public class ReportTests
    {
        [Fact]
        public void OpensWithLastWeekTheWarehousesAndMarketCaptions() => Session.With(s =>
        {
            Assert.Equal(DateTime.Today.AddDays(-7), ((DateTime)s.Get<DateEdit>("StartDate").EditValue).Date);
            Assert.Equal(DateTime.Today, ((DateTime)s.Get<DateEdit>("EndDate").EditValue).Date);
            LookUpEdit lookUp = s.Get<LookUpEdit>("GroupLookUp");
            // Warehouse names appear in id order, and nothing is chosen at first.
            Assert.Equal(new[] { "成品倉", "原料倉", "外包倉" }, lookUp.Items.Cast<string>());
            Assert.Null(lookUp.EditValue);
            foreach (string view in new[] { "SalesGridView", "childBandView", "detailBandView" })
            {
                // One caption comes from each market part number in 市場料號. Only two exist, so the
                // third column is hidden.
                Assert.Equal("US", s.View(view).Columns["Other_Col1"].Caption);
                Assert.Equal("EU", s.View(view).Columns["Other_Col2"].Caption);
                Assert.False(s.View(view).Columns["Other_Col3"].Visible);
            }
        });

        [Fact]
        public void RefreshFillsTheFourGridsForAllWarehouses() => Session.With(s =>
        {
            s.Click("refreshButton");
            // The row 20 days back is out of range, so P2 is 600 rather than 10600, and P1 is
            // 1000+400.
            Assert.Equal(new object[] { "P1", "P2", "P3" }, Column(s, "SalesGridView", "xID"));
            Assert.Equal(new object[] { 1400.0, 600.0, 100.0 }, Column(s, "SalesGridView", "內銷金額"));
            Assert.Equal("P1-US", s.View("SalesGridView").GetRowCellValue(0, "Other_Col1"));
            Assert.Equal(new object[] { "原料倉", "成品倉" }, Column(s, "childBandView", "倉庫"));
            Assert.Equal(4, s.View("detailBandView").RowCount);
            // Category 1 (P1, P2) sums 1000+500+100 on day 1, 400 on day 2 and 600 on day 3,
            // giving 2600. Category 2 has P3's 100.
            Assert.Equal(new object[] { 2600.0, 100.0 }, Column(s, "ProfitGridView", "合計金額"));
            Assert.Equal(new object[] { 1400.0, 600.0, 100.0 }, Column(s, "SummaryGridView", "內銷金額"));
        });

        [Fact]
        public void RefreshKeepsToTheDateRangeAndTheChosenWarehouses() => Session.With(s =>
        {
            // With A and C chosen and a start two days back, P1 in A and P3 in C remain. P1 in B
            // falls out by warehouse and P2 by date.
            s.ChooseWarehouses("A", "C");
            s.Get<DateEdit>("StartDate").EditValue = DateTime.Today.AddDays(-2);
            s.Click("refreshButton");
            Assert.Equal(new object[] { "P1", "P3" }, Column(s, "SalesGridView", "xID"));
            Assert.Equal(new object[] { 1000.0, 100.0 }, Column(s, "SalesGridView", "內銷金額"));
            Assert.Equal(new object[] { "成品倉", "外包倉" }, Column(s, "detailBandView", "倉庫"));
        });

        [Fact]
        public void WarehouseReportFillsMasterAndDetailForTheChosenWarehouse() => Session.With(s =>
        {
            // Index 0 is 成品倉, warehouse A.
            s.Get<LookUpEdit>("GroupLookUp").SelectedIndex = 0;
            s.Click("searchButton");
            Assert.Equal(new object[] { "P1", "P2" }, Column(s, "MasterBandedView", "Other_Col"));
            // 1000 less 800 for P1 and 600 less 500 for P2.
            Assert.Equal(new object[] { 200.0, 100.0 }, Column(s, "MasterBandedView", "內銷毛利"));
            Assert.Equal(new object[] { "P1", "P2" }, Column(s, "DetailBandedView", "Other_Col"));
            // The only in-range day for P1 in A.
            Assert.Equal(new object[] { DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, Column(s, "DetailLevelView", "日期"));
        });

        [Fact]
        public void ChoosingWarehousesSetsTheListAndItsText() => Session.With(s =>
        {
            s.ChooseWarehouses("A", "C");
            // Each chosen id is prefixed with a quote and joined by commas, while the text shows
            // the names.
            Assert.Equal("'A,'C", s.Get<string>("warehouseIds"));
            Assert.Equal("成品倉, 外包倉", s.Get<TextEdit>("warehouseTextEdit").Text);
            bool[] ticked = null;
            Session.WhenModal(dialog =>
            {
                ticked = ((FChooseWarehouses)dialog).ds.Tables["倉庫"].Rows.Cast<DataRow>().Select(r => (bool)r["勾選"]).ToArray();
                dialog.Close();
            });
            s.Click("chooseButton");
            // Reopening the dialog shows the earlier ticks kept.
            Assert.Equal(new[] { true, false, true }, ticked);
            s.ChooseWarehouses("A", "B", "C");
            // Ticking every warehouse clears the id list and shows (全部).
            Assert.Equal("", s.Get<string>("warehouseIds"));
            Assert.Equal("(全部)", s.Get<TextEdit>("warehouseTextEdit").Text);
        });

        [Fact]
        public void BrokenReportQueryEndsInTheSqlMessage() => Session.With(s =>
        {
            // The report query uses this table, so the next refresh fails with a message naming
            // it.
            s.Db.Execute("DROP TABLE [類別]");
            s.Click("refreshButton");
            Assert.StartsWith("檔案內SQL有誤請檢查!!\r\n", s.Form.ErrMsg);
            Assert.Contains("類別", s.Form.ErrMsg);
            Assert.Null(s.Get<GridControl>("SalesGrid").DataSource);
        });

        [Fact]
        public void NoWarehouseChosenWarnsAndRunsNoReport() => Session.With(s =>
        {
            string shown = null;
            // Armed before the click, because the box is modal and blocks the click until closed.
            Session.WhenModal(box => { shown = box.GetType().Name; box.Close(); });
            s.Click("searchButton");
            Assert.Contains("MessageBox", shown);
            // The warehouse grid is never bound.
            Assert.Null(s.Get<GridControl>("MasterGrid").DataSource);
        });

        [Fact]
        public void NoMarketPartNumbersHidesTheirBands() => Session.With(s =>
        {
            // With no 市場料號 rows these bands are hidden from the start. Refresh still returns all
            // three products with no Other_Col column visible.
            foreach (string band in new[] { "summaryBand", "detailBand", "nestedBand" })
                Assert.False(s.Get<GridBand>(band).Visible);
            s.Click("refreshButton");
            Assert.Equal(3, s.View("SalesGridView").RowCount);
            Assert.DoesNotContain(s.View("SalesGridView").VisibleColumns, c => c.FieldName.StartsWith("Other_Col"));
        }, data: Session.Seed);

        internal static object[] Column(Session s, string view, string field) =>
            Enumerable.Range(0, s.View(view).RowCount).Select(i => s.View(view).GetRowCellValue(i, field)).ToArray();
    }
}
