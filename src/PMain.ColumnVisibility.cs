/*
 * Resets and then narrows which columns are shown in ten grid views held as fields of PMain:
 * detailBandView, SalesGridView, childBandView, SummaryGridView, subBandView, ProfitGridView,
 * thirdLevelBandView, MasterBandedView, DetailLevelView and DetailBandedView. The single handler
 * first makes columns visible, then hides fixed per-view sets of columns chosen by
 * periodCombo.SelectedIndex and, for index 1, by the is_can_see_cost field. Column keys come from
 * StringResolver.bt calls, and each view is addressed through its Columns collection by those
 * keys. The order matters: the reset pass must run before the hide pass, so each call yields the
 * same layout for a given selection, whatever an earlier call left hidden.
 */
using System;
using System.Windows.Forms;
using PluginInterface;
using DevExpress.XtraGrid.Columns;

namespace Sto_Product_RepALL
{
    public partial class PMain : FormPlugin
    {
        /// <summary>
        /// Its signature fits a standard EventHandler, so it can be attached to any such event, and
        /// neither sender nor e is read. The result depends only on periodCombo.SelectedIndex,
        /// is_can_see_cost and the columns currently in the ten views. With SelectedIndex 0, fixed
        /// sets are hidden whatever is_can_see_cost holds. With index 1, smaller sets are hidden,
        /// but only while is_can_see_cost is false. With index 1 and is_can_see_cost true, or any
        /// other index such as -1 or 2, neither hide block runs and the views keep the layout from
        /// the reset pass.
        /// </summary>
        private void ApplyColumnVisibility(object sender, EventArgs e)
        {
            // Reset pass for detailBandView, walking columns by position. This view, SalesGridView
            // and childBandView share one prefix rule: a column whose FieldName starts with the
            // nine characters equal to StringResolver.bt(-999312926) is left as it was, visible or
            // hidden, instead of being forced visible. The reset pass never touches such columns,
            // and neither hide block names them by that prefix. Any visibility they have comes
            // from outside this method and survives every call.
            for (int i = 0; i < detailBandView.Columns.Count; i++)
            {
                // The Length test runs first and short-circuits the ||, so Substring(0, 9) is only
                // reached for names of ten or more characters. A shorter name would make Substring
                // throw ArgumentOutOfRangeException. Example: FieldName "Qty" has length 3, so the
                // first operand is true and the column is shown without any substring check. A
                // 14-character name is shown only when its first nine characters differ from the
                // resolved string. As a consequence, a name exactly nine characters long is always
                // shown, even when it equals that string in full.
                if (detailBandView.Columns[i].FieldName.Length <= 9 || detailBandView.Columns[i].FieldName.Substring(0, 9) != StringResolver.bt(-999312926))
                {
                    // Setting Visible to true undoes any hiding left by an earlier call. That
                    // earlier hiding may have come from the index-0 or index-1 blocks below.
                    // Without this, switching periodCombo from 0 to a later index would leave the
                    // index-0 columns hidden.
                    detailBandView.Columns[i].Visible = true;
                }
            }
            // Same prefix-guarded reset as for detailBandView, applied to SalesGridView. The
            // prefix string is resolved again on every loop pass. It is resolved with the same
            // argument, -999312926, as in the other two guarded loops.
            for (int i = 0; i < SalesGridView.Columns.Count; i++)
            {
                // Same short-circuit as above: names of nine characters or fewer are shown without
                // calling Substring. Longer names are shown only when their nine-character prefix
                // differs from the resolved string.
                if (SalesGridView.Columns[i].FieldName.Length <= 9 || SalesGridView.Columns[i].FieldName.Substring(0, 9) != StringResolver.bt(-999312926))
                {
                    SalesGridView.Columns[i].Visible = true;
                }
            }
            // Third and last of the prefix-guarded resets, for childBandView. The remaining seven
            // views use no prefix rule. In those views every column is made visible, including any
            // whose name starts with the same nine characters.
            for (int i = 0; i < childBandView.Columns.Count; i++)
            {
                // Identical guard to the two earlier loops. A maintainer changing the prefix rule
                // must change all three conditions to keep these views consistent.
                if (childBandView.Columns[i].FieldName.Length <= 9 || childBandView.Columns[i].FieldName.Substring(0, 9) != StringResolver.bt(-999312926))
                {
                    childBandView.Columns[i].Visible = true;
                }
            }
            // From here on each view is reset without condition, so every column of
            // SummaryGridView becomes visible. That includes columns no hide block below ever
            // names, which therefore always end up shown.
            for (int i = 0; i < SummaryGridView.Columns.Count; i++)
            {
                SummaryGridView.Columns[i].Visible = true;
            }
            // Unconditional reset of subBandView. The view gets the same 19-key list as
            // SummaryGridView for index 0, and the same 12-key list for index 1.
            for (int i = 0; i < subBandView.Columns.Count; i++)
            {
                subBandView.Columns[i].Visible = true;
            }
            // Unconditional reset of ProfitGridView. The hide blocks below treat it exactly like
            // SummaryGridView.
            for (int i = 0; i < ProfitGridView.Columns.Count; i++)
            {
                ProfitGridView.Columns[i].Visible = true;
            }
            // Unconditional reset of thirdLevelBandView. It also shares SummaryGridView's hide
            // lists.
            for (int i = 0; i < thirdLevelBandView.Columns.Count; i++)
            {
                thirdLevelBandView.Columns[i].Visible = true;
            }
            // Unconditional reset of MasterBandedView. It also shares SummaryGridView's hide
            // lists.
            for (int i = 0; i < MasterBandedView.Columns.Count; i++)
            {
                MasterBandedView.Columns[i].Visible = true;
            }
            // Unconditional reset of DetailLevelView. It also shares SummaryGridView's hide lists.
            for (int i = 0; i < DetailLevelView.Columns.Count; i++)
            {
                DetailLevelView.Columns[i].Visible = true;
            }
            // Last unconditional reset, for DetailBandedView. After this loop every column of the
            // ten views is visible, except the prefix-matched columns of the first three views,
            // which keep their earlier state.
            for (int i = 0; i < DetailBandedView.Columns.Count; i++)
            {
                DetailBandedView.Columns[i].Visible = true;
            }
            // Index 0 hides the largest sets, whatever is_can_see_cost holds. Each key is looked
            // up through the Columns indexer by string and its Visible is set directly on the
            // result, so every key listed for a view must resolve to a column that exists in that
            // view. Because the reset pass already ran, hiding here fully determines the index-0
            // layout.
            if (periodCombo.SelectedIndex == 0)
            {
                // detailBandView hides 27 keys. They are the 19 shared with SummaryGridView and
                // the other six plain views, plus eight more: -999312112, -999312056, -999312752,
                // -999312694, -999312786, -999312830, -999312422 and -999312628. The list omits
                // -999312457 and -999312482, which SalesGridView and childBandView do hide, so
                // those two columns stay visible in this view for index 0.
                detailBandView.Columns[StringResolver.bt(-999312112)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312056)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312038)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312752)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312694)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312683)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312574)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312786)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312830)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312467)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999313244)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312422)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312628)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312611)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999313265)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // SalesGridView hides 29 keys for index 0: the same 27 as detailBandView, plus
                // -999312457 and -999312482. Those are inserted after -999312467. Order inside the
                // block has no effect on the result, since each line only sets one column's
                // Visible to false.
                SalesGridView.Columns[StringResolver.bt(-999312112)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312056)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312038)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312752)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312694)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312683)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312574)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312786)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312830)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312467)].Visible = false;
                // This key and the next one appear only in the SalesGridView and childBandView
                // lists for index 0. No index-1 list names them, so under index 1 they stay
                // visible after the reset.
                SalesGridView.Columns[StringResolver.bt(-999312457)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312482)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999313244)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312422)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312628)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312611)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999313265)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // childBandView hides the same 29 keys as SalesGridView, in the same order.
                // Keeping these two lists identical keeps the two views in step. An edit to one
                // list without the other makes their index-0 layouts differ.
                childBandView.Columns[StringResolver.bt(-999312112)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312056)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312038)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312752)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312694)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312683)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312574)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312786)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312830)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312467)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312457)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312482)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999313244)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312422)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312628)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312611)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999313265)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // SummaryGridView hides 19 keys for index 0. They are the detailBandView list
                // minus the eight keys -999312112, -999312056, -999312752, -999312694, -999312786,
                // -999312830, -999312422 and -999312628: 27 − 8 = 19. Those eight columns
                // therefore remain visible in this view and the six that follow.
                SummaryGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312038)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312683)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312574)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312467)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999313244)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312611)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999313265)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // subBandView hides the same 19 keys as SummaryGridView, so every key here must
                // also name a column of subBandView.
                subBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312038)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312683)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312574)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312467)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999313244)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312611)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999313265)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // ProfitGridView repeats the 19-key index-0 list.
                ProfitGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312038)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312683)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312574)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312467)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999313244)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312611)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999313265)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // thirdLevelBandView repeats the 19-key index-0 list.
                thirdLevelBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312038)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312683)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312574)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312467)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999313244)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312611)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999313265)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // MasterBandedView repeats the 19-key index-0 list.
                MasterBandedView.Columns[StringResolver.bt(-999312031)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312038)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312734)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312755)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312670)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312683)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312574)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312834)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312886)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312775)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312467)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999313244)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312390)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312434)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312598)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312611)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999313265)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312544)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // DetailLevelView repeats the 19-key index-0 list.
                DetailLevelView.Columns[StringResolver.bt(-999312031)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312038)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312734)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312755)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312670)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312683)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312574)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312834)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312886)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312775)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312467)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999313244)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312390)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312434)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312598)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312611)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999313265)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312544)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // DetailBandedView repeats the 19-key index-0 list. This is the last view handled
                // in the index-0 block.
                DetailBandedView.Columns[StringResolver.bt(-999312031)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312038)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312734)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312755)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312670)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312683)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312574)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312834)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312886)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312775)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312467)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999313244)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312390)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312434)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312598)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312611)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999313265)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312544)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312523)].Visible = false;
            }
            // The index-1 block runs only when is_can_see_cost is false. With it true, index 1
            // keeps the full layout left by the reset pass. The two blocks cannot both run in one
            // call, because SelectedIndex cannot be 0 and 1 at once. Every key in the index-1
            // lists is also in the index-0 list for the same view, so index 1 hides a subset of
            // what index 0 hides.
            if (periodCombo.SelectedIndex == 1 && !is_can_see_cost)
            {
                // detailBandView hides 16 keys for index 1. Compared with its 27 index-0 keys,
                // eleven are left visible here: -999312056, -999312038, -999312694, -999312683,
                // -999312574, -999312830, -999312467, -999313244, -999312628, -999312611 and
                // -999313265. 27 − 11 = 16.
                detailBandView.Columns[StringResolver.bt(-999312112)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312752)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312786)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312422)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                detailBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // SalesGridView hides the same 16 keys as detailBandView for index 1. Unlike index
                // 0, no extra keys are added for this view.
                SalesGridView.Columns[StringResolver.bt(-999312112)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312752)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312786)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312422)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                SalesGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // childBandView hides the same 16 keys, in the same order as the two lists above.
                childBandView.Columns[StringResolver.bt(-999312112)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312752)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312786)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312422)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                childBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // SummaryGridView hides 12 keys for index 1. They are the 16-key list minus
                // -999312112, -999312752, -999312786 and -999312422, which are also absent from
                // this view's index-0 list. The remaining six views use these same 12 keys.
                SummaryGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                SummaryGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // subBandView hides the shared 12-key list for index 1.
                subBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                subBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // ProfitGridView hides the shared 12-key list for index 1.
                ProfitGridView.Columns[StringResolver.bt(-999312031)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312734)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312755)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312670)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312834)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312886)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312775)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312390)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312434)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312598)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312544)].Visible = false;
                ProfitGridView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // thirdLevelBandView hides the shared 12-key list for index 1.
                thirdLevelBandView.Columns[StringResolver.bt(-999312031)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312734)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312755)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312670)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312834)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312886)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312775)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312390)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312434)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312598)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312544)].Visible = false;
                thirdLevelBandView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // MasterBandedView hides the shared 12-key list for index 1.
                MasterBandedView.Columns[StringResolver.bt(-999312031)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312734)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312755)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312670)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312834)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312886)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312775)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312390)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312434)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312598)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312544)].Visible = false;
                MasterBandedView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // DetailLevelView hides the shared 12-key list for index 1.
                DetailLevelView.Columns[StringResolver.bt(-999312031)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312734)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312755)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312670)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312834)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312886)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312775)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312390)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312434)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312598)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312544)].Visible = false;
                DetailLevelView.Columns[StringResolver.bt(-999312523)].Visible = false;
                // DetailBandedView hides the shared 12-key list. It is the last step, after which
                // each view's visible columns are the reset result minus the keys hidden for the
                // current selection.
                DetailBandedView.Columns[StringResolver.bt(-999312031)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312734)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312755)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312670)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312834)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312886)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312775)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312390)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312434)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312598)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312544)].Visible = false;
                DetailBandedView.Columns[StringResolver.bt(-999312523)].Visible = false;
            }
        }
    }
}
