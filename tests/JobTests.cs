/*
 * Checks PMain's work once data is loaded: column visibility under the quantity and amount modes
 * and the cost right, captions, footer figures, copying cells, cell colours, export files, print
 * previews and linked scrolling. Each test runs in its own Session and drives the form through its
 * private controls. Results are read back from grid columns, footer summaries, the footer label,
 * rendered pixels or exported files. Views and Figures list the grids and money columns that the
 * mode tests sweep.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Sto_Product_RepALL.Tests
{
    /// <summary>The report's jobs beyond loading: modes, captions, footers, copying, colours, export, print, scrolling.</summary>
    public class JobTests
    {
        static readonly string[] Views =
        {
            "SalesGridView", "childBandView", "detailBandView", "SummaryGridView", "subBandView",
            "ProfitGridView", "thirdLevelBandView", "MasterBandedView", "DetailLevelView", "DetailBandedView"
        };
        /// <summary>
        /// In quantity mode every one of these is hidden in each view, and in amount mode each is
        /// shown. 內銷數量 is not among them.
        /// </summary>
        static readonly string[] Figures =
        {
            "內銷金額", "內銷成本", "內銷毛利", "內銷毛利率", "外銷數量", "外銷金額", "外銷成本", "外銷毛利", "外銷毛利率",
            "內部數量", "內部金額", "內部成本", "內部毛利", "內部毛利率", "合計數量", "合計金額", "合計成本", "合計毛利", "合計毛利率"
        };

        [Fact]
        public void QuantityModeHidesTheFiguresAndAmountModeShowsThem() => Session.With(s =>
        {
            foreach (string view in Views)
                Assert.All(Figures, f => Assert.False(s.View(view).Columns[f].Visible, view + " " + f));
            Assert.False(s.View("SalesGridView").Columns["合計單價"].Visible);
            // Index 1 switches to amount mode. The handler runs on assignment, so no click is
            // needed.
            s.Get<ComboBoxEdit>("periodCombo").SelectedIndex = 1;
            foreach (string view in Views)
                Assert.All(Figures, f => Assert.True(s.View(view).Columns[f].Visible, view + " " + f));
        });

        [Fact]
        public void AmountModeWithoutTheCostRightHidesCostsAndProfits() => Session.With(s =>
        {
            s.Get<ComboBoxEdit>("periodCombo").SelectedIndex = 1;
            foreach (string view in new[] { "SalesGridView", "ProfitGridView", "MasterBandedView" })
            {
                Assert.True(s.View(view).Columns["內銷金額"].Visible);
                Assert.True(s.View(view).Columns["合計數量"].Visible);
                // Without the cost right these stay hidden even in amount mode, while amounts and
                // 合計數量 show.
                foreach (string hidden in new[] { "內銷成本", "內銷毛利", "內銷毛利率", "合計成本" })
                    Assert.False(s.View(view).Columns[hidden].Visible, view + " " + hidden);
            }
            Assert.False(s.View("detailBandView").Columns["外銷單位成本"].Visible);
            s.Click("refreshButton");
            // The footer labels carry no profit rate either.
            foreach (string view in new[] { "SalesGridView", "detailBandView", "ProfitGridView" })
                Assert.DoesNotContain("毛利率", FooterText(s, view));
        }, costRight: false);

        [Fact]
        public void WarehouseColumnIsCaptionedWithTheChosenWarehouse() => Session.With(s =>
        {
            // Index 1 is the second warehouse, 原料倉, and it becomes the Other_Col caption in both
            // warehouse views.
            s.Get<LookUpEdit>("GroupLookUp").SelectedIndex = 1;
            Assert.Equal("原料倉", s.View("MasterBandedView").Columns["Other_Col"].Caption);
            Assert.Equal("原料倉", s.View("DetailBandedView").Columns["Other_Col"].Caption);
        });

        [Fact]
        public void FootersGiveProfitRatesAndScoreRatios() => Session.With(s =>
        {
            s.Click("refreshButton");
            foreach (string view in new[] { "SalesGridView", "detailBandView", "ProfitGridView" })
            {
                // Over the default week, 內銷 amount is 1000+400+600+100 = 2100 and cost is
                // 800+300+500+50 = 1650, so profit is 450. For 外銷, 500 less 300 gives 40 percent;
                // for 內部, 100 less 90 gives 10 percent.
                Assert.Equal(450 * 100 / 2100.0, (double)Footer(s, view, "內銷毛利率"), 6);
                Assert.Equal(40.0, (double)Footer(s, view, "外銷毛利率"), 6);
                Assert.Equal(10.0, (double)Footer(s, view, "內部毛利率"), 6);
                // Total amount is 2100+500+100 = 2700, cost is 1650+300+90 = 2040, and profit is
                // 660.
                Assert.Equal(660 * 100 / 2700.0, (double)Footer(s, view, "合計毛利率"), 6);
            }
            // (2+3+0) over (10+10+0) gives 25 percent. The P3 row's NULLs add nothing.
            Assert.Equal(25.0, Footer(s, "SummaryGridView", "F5公式项数合计"));
            Assert.Equal(25.0, Footer(s, "subBandView", "F5公式项数合计"));
            // The seed leaves the F7 columns empty, so this summary has no value.
            Assert.Null(Footer(s, "SummaryGridView", "F7公式项数合计"));
            s.Get<ComboBoxEdit>("periodCombo").SelectedIndex = 1;
            // Amount mode puts the same 660/2700 rate into the footer label, rounded to two
            // places.
            Assert.Contains("合計毛利率: 24.44", FooterText(s, "ProfitGridView"));
            s.Get<LookUpEdit>("GroupLookUp").SelectedIndex = 0;
            s.Click("searchButton");
            foreach (string view in new[] { "MasterBandedView", "DetailLevelView", "DetailBandedView" })
                Assert.Equal(20.0, Footer(s, view, "F5公式项数合计"));
            s.ChooseWarehouses("C");
            s.Click("refreshButton");
            // Warehouse C holds only P3. With no 外銷 amount the rate stays null, while 100 less 50
            // gives 50 for 內銷.
            Assert.Null(Footer(s, "SalesGridView", "外銷毛利率"));
            Assert.Equal(50.0, Footer(s, "SalesGridView", "內銷毛利率"));
        });

        [Fact]
        public void CtrlCCopiesTheSelectedCells() => Session.With(s =>
        {
            s.Click("refreshButton");
            GridView view = s.View("SalesGridView");
            foreach (int row in new[] { 0, 2 })
                foreach (string field in new[] { "品名", "xID" })
                    view.SelectCell(row, view.Columns[field]);
            // OnKeyDown is protected, so it is invoked by reflection on the underlying
            // DataGridView.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid(view), new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
            // Rows are joined by CRLF and cells by tab, in column order with xID before 品名. The
            // unselected row 1 is left out.
            Assert.Equal("P1\t筆電14\r\nP3\t電源", Clipboard.GetText());
        });

        [Fact]
        public void CellsAreColouredByTheirMovements() => Session.With(s =>
        {
            // A wide form keeps every checked column on screen. GetCellDisplayRectangle gives an
            // empty rectangle for a cell scrolled out of view.
            s.Form.ClientSize = new Size(2400, 600);
            s.Click("refreshButton");
            GridView view = s.View("SalesGridView");
            view.SelectCell(1, view.Columns["xID"]);
            // Row 0 is P1, whose 請領 totals 3 - 2 = 1, 事務_退料 -1 and 緩衝前倉 5. Here 1 gives green, -1
            // pink and 5 yellow, while row 1's NULL 請領 stays white.
            Assert.Equal(Color.PaleGreen.ToArgb(), CellColour(view, 0, "請領"));
            Assert.Equal(Color.FromArgb(255, 192, 192).ToArgb(), CellColour(view, 0, "事務_退料"));
            Assert.Equal(Color.FromArgb(255, 255, 192).ToArgb(), CellColour(view, 0, "緩衝前倉"));
            Assert.Equal(Color.White.ToArgb(), CellColour(view, 1, "請領"));
            Assert.Equal(Color.Blue.ToArgb(), CellColour(view, 1, "xID"));
            // The first child row is P1 in warehouse B, whose 請領 is -2.
            Assert.Equal(Color.FromArgb(255, 192, 192).ToArgb(), CellColour(s.View("childBandView"), 0, "請領"));
        });

        [Fact]
        public void ExportWritesEachGridUnderItsTitle() => Session.With(s =>
        {
            s.Get<ComboBoxEdit>("periodCombo").SelectedIndex = 1;
            s.Click("refreshButton");
            s.Get<LookUpEdit>("GroupLookUp").SelectedIndex = 0;
            s.Click("searchButton");
            // Each entry gives the menu text (also the file name), a header cell expected on the
            // first line, and the data row count. The counts are 3 products, 4 daily rows, 3
            // products, 2 categories, and P1 and P2 in warehouse A.
            var expected = new[] { Tuple.Create("銷貨表", "US", 3), Tuple.Create("成本表", "倉庫", 4), Tuple.Create("彙總表", "內銷金額", 3),
                Tuple.Create("毛利表", "類別名稱", 2), Tuple.Create("倉庫明細表", "成品倉", 2) };
            ToolStripItemCollection items = s.Get<DropDownButton>("exportButton").DropDownControl.Items;
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Item1, items[i].Text);
                items[i].PerformClick();
                string[] lines = File.ReadAllLines(Path.Combine(s.Form.ExportFolder, expected[i].Item1 + ".xls"));
                Assert.Contains(expected[i].Item2, lines[0].Split('\t'));
                // The header line is one more than the data rows.
                Assert.Equal(expected[i].Item3 + 1, lines.Length);
            }
        });

        [Fact]
        public void PrintOpensAPreviewOfEachGrid() => Session.With(s =>
        {
            foreach (ToolStripItem item in s.Get<DropDownButton>("printButton").DropDownControl.Items)
                item.PerformClick();
            // Only the three previews are expected among the form's owned forms.
            Assert.Equal(new[] { "銷貨報表", "成本報表", "毛利報表" }, s.Form.OwnedForms.Select(f => f.Text));
        });

        [Fact]
        public void ScrollingAMasterViewScrollsItsLevelView() => Session.With(s =>
        {
            s.Get<ComboBoxEdit>("periodCombo").SelectedIndex = 1;
            s.Click("refreshButton");
            string[][] pairs = { new[] { "SalesGridView", "childBandView" }, new[] { "SummaryGridView", "subBandView" }, new[] { "ProfitGridView", "thirdLevelBandView" } };
            for (int i = 0; i < pairs.Length; i++)
            {
                // These are the tab indexes of the three master views. DoEvents lets the new tab
                // lay out its grids before scrolling.
                s.Get<TabControl>("reportTabs").SelectedIndex = new[] { 0, 2, 3 }[i];
                Application.DoEvents();
                s.View(pairs[i][0]).LeftCoord = 300;
                // Confirms the scroll took effect, so the equality below is not between two zeros.
                Assert.NotEqual(0, s.View(pairs[i][0]).LeftCoord);
                Assert.Equal(s.View(pairs[i][0]).LeftCoord, s.View(pairs[i][1]).LeftCoord);
            }
        });

        /// <summary>
        /// Value of the column's first footer summary, or null when it has none.
        /// </summary>
        static object Footer(Session s, string view, string field) => s.View(view).Columns[field].Summary[0].SummaryValue;

        /// <summary>
        /// The footer label is the single Label beside the grid in its parent.
        /// </summary>
        static string FooterText(Session s, string view) => Grid(s.View(view)).Parent.Controls.OfType<Label>().Single().Text;

        static DataGridView Grid(GridView view) =>
            (DataGridView)typeof(GridView).GetField("Grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);

        static int CellColour(GridView view, int row, string field)
        {
            DataGridView grid = Grid(view);
            Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[field].Index, row, false);
            using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                // Samples a pixel 4 pixels inside the cell's lower right corner, away from border
                // and text, from a bitmap of the whole grid.
                return bitmap.GetPixel(cell.Right - 4, cell.Bottom - 4).ToArgb();
            }
        }
    }
}
