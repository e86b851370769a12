/*
 * Computes percentage-style custom summaries for DevExpress grid views, and keeps some detail
 * views scrolled sideways in step with their parent views. Three handlers copy the LeftCoord of
 * SalesGridView, SummaryGridView and ProfitGridView onto the views named "bandedGridView4_1",
 * "bandedGridView6_1" and "bandedGridView5_1" in their grid controls. Five
 * CalculateSet?CustomSummary handlers follow the grid's Start, Calculate and Finalize phases.
 * Start zeroes the set's sums, and Calculate adds two column values from each row into the
 * numerator and denominator chosen by the summary item's Tag. Finalize then sets the total to
 * numerator divided by denominator times 100, and each handler owns its own block of class fields.
 */
using System;
using System.Windows.Forms;
using PluginInterface;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
namespace Sto_Product_RepALL
{
    public partial class PMain : FormPlugin
    {
        /// <summary>
        /// Running sums for set A, read and written in this file only by
        /// CalculateSetACustomSummary. Tag 0, 1 and 2 use the Group0, Group1 and Group2 pairs, and
        /// Tag 3 uses the Total pair. They are fields, not locals, because the grid raises the
        /// summary event separately for Start, for each row and for Finalize, and the sums must
        /// persist across those calls.
        /// </summary>
        double SetAGroup0Denominator, SetAGroup0Numerator, SetAGroup1Denominator, SetAGroup1Numerator;
        double SetAGroup2Denominator, SetAGroup2Numerator, SetATotalDenominator, SetATotalNumerator;
        /// <summary>
        /// Sets B to E repeat set A's layout and are each touched in this file only by their
        /// matching handler, so a Start in one handler never clears another handler's sums.
        /// </summary>
        double SetBGroup0Denominator, SetBGroup0Numerator, SetBGroup1Denominator, SetBGroup1Numerator;
        double SetBGroup2Denominator, SetBGroup2Numerator, SetBTotalDenominator, SetBTotalNumerator;
        double SetCGroup0Denominator, SetCGroup0Numerator, SetCGroup1Denominator, SetCGroup1Numerator;
        double SetCGroup2Denominator, SetCGroup2Numerator, SetCTotalDenominator, SetCTotalNumerator;
        double SetDGroup0Denominator, SetDGroup0Numerator, SetDGroup1Denominator, SetDGroup1Numerator;
        double SetDGroup2Denominator, SetDGroup2Numerator, SetDTotalDenominator, SetDTotalNumerator;
        double SetEGroup0Denominator, SetEGroup0Numerator, SetEGroup1Denominator, SetEGroup1Numerator;
        double SetEGroup2Denominator, SetEGroup2Numerator, SetETotalDenominator, SetETotalNumerator;
        /// <summary>
        /// Copies SalesGridView's horizontal scroll offset (LeftCoord) to the view named
        /// "bandedGridView4_1" in SalesGrid, so that view scrolls sideways together with
        /// SalesGridView.
        /// </summary>
        private void SyncSalesGridLeftCoord(object sender, EventArgs e)
        {
            // Walks every view registered with SalesGrid instead of stopping at the first hit, so
            // every view carrying that name is updated; if none matches, the call does nothing.
            for (int j = 0; j < SalesGrid.Views.Count; j++)
            {
                // The match is by Name, so renaming that view without changing this literal
                // silently stops the syncing; the matched view must be a GridView or a derived
                // type such as BandedGridView for the cast below to succeed.
                if (SalesGrid.Views[j].Name == ("bandedGridView4_1"))
                {
                    ((GridView)SalesGrid.Views[j]).LeftCoord = SalesGridView.LeftCoord;
                }
            }
        }
        /// <summary>
        /// Same scroll syncing as SyncSalesGridLeftCoord, here from SummaryGridView to the view
        /// named "bandedGridView6_1" in SummaryGrid.
        /// </summary>
        private void SyncSummaryGridLeftCoord(object sender, EventArgs e)
        {
            // Every view in SummaryGrid.Views is checked, including SummaryGridView itself, which
            // is left alone unless its Name equals the literal below.
            for (int j = 0; j < SummaryGrid.Views.Count; j++)
            {
                // String == is an ordinal, case-sensitive comparison, so a view whose name differs
                // only by letter case does not match.
                if (SummaryGrid.Views[j].Name == ("bandedGridView6_1"))
                {
                    ((GridView)SummaryGrid.Views[j]).LeftCoord = SummaryGridView.LeftCoord;
                }
            }
        }
        /// <summary>
        /// Profit-grid counterpart of the two handlers above: ProfitGridView's LeftCoord is pushed
        /// to "bandedGridView5_1" in ProfitGrid.
        /// </summary>
        private void SyncProfitGridLeftCoord(object sender, EventArgs e)
        {
            // Only the target view is written; ProfitGridView's own LeftCoord is read and never
            // changed, so the sync runs one way.
            for (int j = 0; j < ProfitGrid.Views.Count; j++)
            {
                // Each literal belongs to the grid control it is checked against; moving one to
                // another handler would sync the wrong pair of views.
                if (ProfitGrid.Views[j].Name == ("bandedGridView5_1"))
                {
                    ((GridView)ProfitGrid.Views[j]).LeftCoord = ProfitGridView.LeftCoord;
                }
            }
        }
        /// <summary>
        /// Custom summary handler for set A. The grid calls it with Start, then with Calculate once
        /// per row in the summary's range, then with Finalize. The summary item's Tag picks one of
        /// four column pairs, and the result is the numerator total as a percentage of the
        /// denominator total.
        /// </summary>
        void CalculateSetACustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Tag goes through Convert.ToInt32, so it may be an int or a numeric string; a null
            // Tag converts to 0 and is handled as case 0, and values other than 0 to 3 match no
            // case, leaving the summary untouched.
            int index = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            // Rows are read back from the view that raised the event, by RowHandle and field name,
            // rather than from e.FieldValue, because each case needs two columns per row.
            GridView gridView = sender as GridView;
            // Start zeroes all eight set-A sums whichever item is starting, so each item's
            // Calculate and Finalize calls must follow its own Start without another set-A item
            // starting in between, or that item's sums are cleared midway.
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                SetAGroup2Denominator = SetAGroup2Numerator = SetATotalDenominator = SetATotalNumerator = 0;
                SetAGroup1Denominator = SetAGroup1Numerator = SetAGroup0Denominator = SetAGroup0Numerator = 0;
            }

            // Calculate runs once per row; each case adds that row's two columns into its own pair
            // of sums and leaves the other cases' sums alone.
            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                switch (index)
                {
                    // Tag 0: denominator from "F5公式项数合计", numerator from "F5公式项数减分合计".
                    case 0:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup0Denominator = SetAGroup0Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup0Numerator = SetAGroup0Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计")));
                        }
                        break;
                    // Tag 1: same scheme over the "F7公式项数合计" denominator and "F7公式项数减分合计"
                    // numerator columns.
                    case 1:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup1Denominator = SetAGroup1Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup1Numerator = SetAGroup1Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计")));
                        }
                        break;
                    // Tag 2: the denominator sums "得分合计" and the numerator sums "减分合计".
                    case 2:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("得分合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup2Denominator = SetAGroup2Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("得分合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("减分合计"))))
                        {
                        }
                        else
                        {
                            SetAGroup2Numerator = SetAGroup2Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("减分合计")));
                        }
                        break;
                    // Tag 3 fills the Total pair: the denominator from "合计", the numerator from
                    // "加+班得分".
                    case 3:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("合计"))))
                        {
                        }
                        else
                        {
                            SetATotalDenominator = SetATotalDenominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("合计")));
                        }
                        // The two columns are checked independently, so a row whose "合计" is in
                        // NULL but whose "加+班得分" is not still raises the numerator without raising
                        // the denominator.
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("加+班得分"))))
                        {
                        }
                        else
                        {
                            SetATotalNumerator = SetATotalNumerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("加+班得分")));
                        }
                        break;
                }
            }
            // Finalize turns the sums gathered since Start into the item's value.
            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                switch (index)
                {
                    case 0:
                        // A zero denominator, for example when no row had a usable value, skips
                        // the division, so e.TotalValue is not set here and no Infinity or NaN is
                        // produced.
                        if (SetAGroup0Denominator == 0)
                        {
                        }
                        else
                        {
                            // Example: two rows with "F5公式项数合计" 30 and 10 and "F5公式项数减分合计" 3 and 1
                            // give 4 / 40 * 100 = 10; the division runs before the multiplication,
                            // in double arithmetic.
                            e.TotalValue = SetAGroup0Numerator / SetAGroup0Denominator * 100;
                        }
                        break;
                    case 1:
                        if (SetAGroup1Denominator == 0)
                        {
                        }
                        else
                        {
                            // Same ratio for Tag 1; the sign follows the sums, so negative column
                            // values can yield a negative percentage.
                            e.TotalValue = SetAGroup1Numerator / SetAGroup1Denominator * 100;
                        }
                        break;
                    case 2:
                        if (SetAGroup2Denominator == 0)
                        {
                        }
                        else
                        {
                            // Tag 2 example: "得分合计" summing to 80 and "减分合计" summing to 12 give 12
                            // / 80 * 100 = 15.
                            e.TotalValue = SetAGroup2Numerator / SetAGroup2Denominator * 100;
                        }
                        break;
                    case 3:
                        if (SetATotalDenominator == 0)
                        {
                        }
                        else
                        {
                            // Tag 3 example: "合计" summing to 50 and "加+班得分" summing to 60 give
                            // 120, since nothing caps the ratio at 100.
                            e.TotalValue = SetATotalNumerator / SetATotalDenominator * 100;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Set-B copy of CalculateSetACustomSummary, with the same Tag cases, columns and formula,
        /// but it writes only the SetB fields, so it can serve another view without disturbing set
        /// A's sums.
        /// </summary>
        void CalculateSetBCustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // The Tag lookup relies on every summary item routed to this handler being a
            // GridSummaryItem.
            int index = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView gridView = sender as GridView;
            // Start resets all eight SetB sums at once, not just the pair for the current Tag.
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                SetBGroup2Denominator = SetBGroup2Numerator = SetBTotalDenominator = SetBTotalNumerator = 0;
                SetBGroup1Denominator = SetBGroup1Numerator = SetBGroup0Denominator = SetBGroup0Numerator = 0;
            }

            // e.RowHandle names the row being added, and its values are read from gridView, so
            // sender must be the GridView whose rows the summary covers.
            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                switch (index)
                {
                    case 0:
                        // A row counts toward the denominator whenever its cell is not in NULL; a
                        // zero value is still added and changes nothing.
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup0Denominator = SetBGroup0Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup0Numerator = SetBGroup0Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计")));
                        }
                        break;
                    // Tag 1 pairs the F7 columns the same way Tag 0 pairs the F5 ones.
                    case 1:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup1Denominator = SetBGroup1Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup1Numerator = SetBGroup1Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计")));
                        }
                        break;
                    case 2:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("得分合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup2Denominator = SetBGroup2Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("得分合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("减分合计"))))
                        {
                        }
                        else
                        {
                            SetBGroup2Numerator = SetBGroup2Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("减分合计")));
                        }
                        break;
                    case 3:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("合计"))))
                        {
                        }
                        else
                        {
                            SetBTotalDenominator = SetBTotalDenominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("加+班得分"))))
                        {
                        }
                        else
                        {
                            SetBTotalNumerator = SetBTotalNumerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("加+班得分")));
                        }
                        break;
                }
            }
            // Finalize reads only the SetB sums built since the last Start.
            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                switch (index)
                {
                    case 0:
                        // With a zero denominator the item keeps whatever TotalValue the event
                        // already carried, since this branch assigns nothing.
                        if (SetBGroup0Denominator == 0)
                        {
                        }
                        else
                        {
                            // Example: SetBGroup0Numerator 5 over SetBGroup0Denominator 20 gives 5
                            // / 20 * 100 = 25.
                            e.TotalValue = SetBGroup0Numerator / SetBGroup0Denominator * 100;
                        }
                        break;
                    case 1:
                        if (SetBGroup1Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetBGroup1Numerator / SetBGroup1Denominator * 100;
                        }
                        break;
                    case 2:
                        if (SetBGroup2Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetBGroup2Numerator / SetBGroup2Denominator * 100;
                        }
                        break;
                    case 3:
                        if (SetBTotalDenominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetBTotalNumerator / SetBTotalDenominator * 100;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Set-C copy of the same handler, keeping its state in the SetC fields.
        /// </summary>
        void CalculateSetCCustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Tags are compared as integers after conversion, so a Tag of "2" and a Tag of 2 both
            // select case 2.
            int index = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView gridView = sender as GridView;
            // If no Calculate call arrives before Finalize, the zeros set here remain, the
            // denominator test fails and no value is assigned.
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                SetCGroup2Denominator = SetCGroup2Numerator = SetCTotalDenominator = SetCTotalNumerator = 0;
                SetCGroup1Denominator = SetCGroup1Numerator = SetCGroup0Denominator = SetCGroup0Numerator = 0;
            }

            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                switch (index)
                {
                    case 0:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup0Denominator = SetCGroup0Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup0Numerator = SetCGroup0Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计")));
                        }
                        break;
                    case 1:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup1Denominator = SetCGroup1Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup1Numerator = SetCGroup1Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计")));
                        }
                        break;
                    case 2:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("得分合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup2Denominator = SetCGroup2Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("得分合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("减分合计"))))
                        {
                        }
                        else
                        {
                            SetCGroup2Numerator = SetCGroup2Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("减分合计")));
                        }
                        break;
                    case 3:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("合计"))))
                        {
                        }
                        else
                        {
                            SetCTotalDenominator = SetCTotalDenominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("加+班得分"))))
                        {
                        }
                        else
                        {
                            SetCTotalNumerator = SetCTotalNumerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("加+班得分")));
                        }
                        break;
                }
            }
            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                switch (index)
                {
                    case 0:
                        // The test is exact equality with 0, so a tiny nonzero denominator such as
                        // 0.001 is still divided by and can give a very large percentage.
                        if (SetCGroup0Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetCGroup0Numerator / SetCGroup0Denominator * 100;
                        }
                        break;
                    case 1:
                        if (SetCGroup1Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetCGroup1Numerator / SetCGroup1Denominator * 100;
                        }
                        break;
                    case 2:
                        if (SetCGroup2Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetCGroup2Numerator / SetCGroup2Denominator * 100;
                        }
                        break;
                    case 3:
                        if (SetCTotalDenominator == 0)
                        {
                        }
                        else
                        {
                            // Example: SetCTotalNumerator 45 over SetCTotalDenominator 90 gives
                            // 50.
                            e.TotalValue = SetCTotalNumerator / SetCTotalDenominator * 100;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Set-D copy; only the fields it reads and writes differ from the set-A version.
        /// </summary>
        void CalculateSetDCustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int index = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView gridView = sender as GridView;
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                // The chained assignments set all eight SetD sums to 0 in two statements.
                SetDGroup2Denominator = SetDGroup2Numerator = SetDTotalDenominator = SetDTotalNumerator = 0;
                SetDGroup1Denominator = SetDGroup1Numerator = SetDGroup0Denominator = SetDGroup0Numerator = 0;
            }

            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                switch (index)
                {
                    case 0:
                        // As in the other sets, the NULL check guards each column separately, so
                        // one side of the pair can grow while the other stays unchanged.
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup0Denominator = SetDGroup0Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup0Numerator = SetDGroup0Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计")));
                        }
                        break;
                    case 1:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup1Denominator = SetDGroup1Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup1Numerator = SetDGroup1Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计")));
                        }
                        break;
                    case 2:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("得分合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup2Denominator = SetDGroup2Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("得分合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("减分合计"))))
                        {
                        }
                        else
                        {
                            SetDGroup2Numerator = SetDGroup2Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("减分合计")));
                        }
                        break;
                    case 3:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("合计"))))
                        {
                        }
                        else
                        {
                            SetDTotalDenominator = SetDTotalDenominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("加+班得分"))))
                        {
                        }
                        else
                        {
                            SetDTotalNumerator = SetDTotalNumerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("加+班得分")));
                        }
                        break;
                }
            }
            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                switch (index)
                {
                    case 0:
                        if (SetDGroup0Denominator == 0)
                        {
                        }
                        else
                        {
                            // Example: SetDGroup0Numerator 2 and SetDGroup0Denominator 8 give 2 /
                            // 8 * 100 = 25.
                            e.TotalValue = SetDGroup0Numerator / SetDGroup0Denominator * 100;
                        }
                        break;
                    case 1:
                        if (SetDGroup1Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetDGroup1Numerator / SetDGroup1Denominator * 100;
                        }
                        break;
                    case 2:
                        if (SetDGroup2Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetDGroup2Numerator / SetDGroup2Denominator * 100;
                        }
                        break;
                    case 3:
                        if (SetDTotalDenominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetDTotalNumerator / SetDTotalDenominator * 100;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Set-E copy of the same handler, keeping its state in the SetE fields.
        /// </summary>
        void CalculateSetECustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int index = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView gridView = sender as GridView;
            // A Start for any SetE item clears all four SetE pairs, including ones another item
            // may still need.
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                SetEGroup2Denominator = SetEGroup2Numerator = SetETotalDenominator = SetETotalNumerator = 0;
                SetEGroup1Denominator = SetEGroup1Numerator = SetEGroup0Denominator = SetEGroup0Numerator = 0;
            }

            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                switch (index)
                {
                    case 0:
                        // Tag 0 again reads the F5 pair; the column names are the same in all five
                        // sets, and only the destination fields change.
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup0Denominator = SetEGroup0Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup0Numerator = SetEGroup0Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F5公式项数减分合计")));
                        }
                        break;
                    case 1:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup1Denominator = SetEGroup1Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup1Numerator = SetEGroup1Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("F7公式项数减分合计")));
                        }
                        break;
                    case 2:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("得分合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup2Denominator = SetEGroup2Denominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("得分合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("减分合计"))))
                        {
                        }
                        else
                        {
                            SetEGroup2Numerator = SetEGroup2Numerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("减分合计")));
                        }
                        break;
                    case 3:
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("合计"))))
                        {
                        }
                        else
                        {
                            SetETotalDenominator = SetETotalDenominator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("合计")));
                        }
                        if (NULL.Contains(gridView.GetRowCellValue(e.RowHandle, ("加+班得分"))))
                        {
                        }
                        else
                        {
                            SetETotalNumerator = SetETotalNumerator + Convert.ToDouble(gridView.GetRowCellValue(e.RowHandle, ("加+班得分")));
                        }
                        break;
                }
            }
            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                switch (index)
                {
                    case 0:
                        if (SetEGroup0Denominator == 0)
                        {
                        }
                        else
                        {
                            // Example: SetEGroup0Numerator 1 over SetEGroup0Denominator 4 gives
                            // 25.
                            e.TotalValue = SetEGroup0Numerator / SetEGroup0Denominator * 100;
                        }
                        break;
                    case 1:
                        if (SetEGroup1Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetEGroup1Numerator / SetEGroup1Denominator * 100;
                        }
                        break;
                    case 2:
                        if (SetEGroup2Denominator == 0)
                        {
                        }
                        else
                        {
                            e.TotalValue = SetEGroup2Numerator / SetEGroup2Denominator * 100;
                        }
                        break;
                    case 3:
                        if (SetETotalDenominator == 0)
                        {
                        }
                        else
                        {
                            // With SetETotalNumerator 0 and a nonzero denominator the result is 0,
                            // which is shown, unlike the zero-denominator case, which sets
                            // nothing.
                            e.TotalValue = SetETotalNumerator / SetETotalDenominator * 100;
                        }
                        break;
                }
            }
        }
    }
}
