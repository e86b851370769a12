// Stand-in for the DevExpress WinForms controls (outside code that cannot be had here): grid views on a DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
    }

    public class ColumnView : BaseView
    {
        internal readonly List<GridColumn> Order = new List<GridColumn>();

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }

        internal virtual void AttachColumn(GridColumn column)
        {
            column.View = this;
            MoveColumn(column, column.DetachedIndex);
        }

        internal void MoveColumn(GridColumn column, int visibleIndex)
        {
            Order.Remove(column);
            if (visibleIndex >= 0)
                Order.Insert(Math.Min(visibleIndex, Order.Count), column);
            SyncColumns();
        }

        internal virtual void SyncColumns()
        {
        }
    }

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        internal RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        internal readonly ViewGrid Grid;
        internal readonly Panel Host = new Panel { Dock = DockStyle.Fill };
        readonly Label footer = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false };
        bool settingLeftCoord;
        int summarizedRows = -1;

        public GridView()
        {
            Grid = new ViewGrid(this);
            Host.Controls.Add(Grid);
            Host.Controls.Add(footer);
        }

        public event KeyEventHandler KeyDown;
        public event EventHandler LostFocus;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomSummaryEventHandler CustomSummaryCalculate;
        public event EventHandler LeftCoordChanged;

        public int LeftCoord
        {
            get { return Grid.HorizontalScrollingOffset; }
            set
            {
                int old = LeftCoord;
                settingLeftCoord = true;
                Grid.ScrollHorizontally(value);
                settingLeftCoord = false;
                if (LeftCoord != old)
                    LeftCoordChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsEditing => Grid.IsCurrentCellInEditMode;

        public bool IsFocusedView => GridControl != null && GridControl.FocusedView == this;

        public int RowCount => Grid.Rows.Count;

        public int FocusedRowHandle
        {
            get { return Grid.CurrentCellAddress.Y; }
            set
            {
                if (value < 0 || value >= RowCount)
                {
                    Grid.CurrentCell = null;
                    return;
                }
                var column = Grid.CurrentCell?.OwningColumn;
                if (column == null || !column.Visible)
                    column = VisibleColumns.FirstOrDefault()?.GridViewColumn;
                if (column != null)
                    Grid.CurrentCell = Grid[column.Index, value];
            }
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public List<GridColumn> VisibleColumns => Order.Where(c => c.GridViewColumn.Visible).ToList();

        IEnumerable<DataGridViewCell> SelectedCells =>
            Grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible);

        internal DataRowView FocusedRow => RowAt(FocusedRowHandle);

        public int[] GetSelectedRows() => SelectedCells.Select(c => c.RowIndex).Distinct().OrderBy(r => r).ToArray();

        public GridColumn[] GetSelectedCells(int rowHandle) => SelectedCells.Where(c => c.RowIndex == rowHandle)
            .Select(c => c.OwningColumn).OrderBy(c => c.DisplayIndex).Select(c => (GridColumn)c.Tag).ToArray();

        public bool IsCellSelected(int rowHandle, GridColumn column) => CellAt(rowHandle, column)?.Selected == true;

        public void SelectCell(int rowHandle, GridColumn column)
        {
            var cell = CellAt(rowHandle, column);
            if (cell != null)
                cell.Selected = true;
            Grid.Invalidate();
        }

        public void ClearSelection()
        {
            Grid.ClearSelection();
            Grid.Invalidate();
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = RowAt(rowHandle);
            bool found = row != null && fieldName != null && row.Row.Table.Columns.Contains(fieldName);
            return found ? row[fieldName] : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) =>
            GetRowCellValue(rowHandle, column?.FieldName);

        /// <summary>
        /// Returns the raw value's ToString() and ignores any display format. DevExpress builds
        /// display text from the column's format settings.
        /// </summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            return value == null || value is DBNull ? "" : value.ToString();
        }

        DataRowView RowAt(int rowHandle) =>
            rowHandle >= 0 && rowHandle < RowCount ? Grid.Rows[rowHandle].DataBoundItem as DataRowView : null;

        DataGridViewCell CellAt(int rowHandle, GridColumn column) =>
            column?.View == this && column.GridViewColumn.Visible && rowHandle >= 0 && rowHandle < RowCount
                ? Grid[column.GridViewColumn.Index, rowHandle] : null;

        internal override void AttachColumn(GridColumn column)
        {
            Grid.Columns.Add(column.GridViewColumn);
            base.AttachColumn(column);
        }

        internal override void SyncColumns()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i];
                var gridColumn = column.GridViewColumn;
                bool visible = column.VisibleIndex >= 0 && column.BandVisible;
                gridColumn.HeaderText = column.HeaderText;
                if (gridColumn.Visible != visible)
                    gridColumn.Visible = visible;
            }
            ShowFooter();
            // Mono's DisplayIndex setter does not move columns and its scrolling walks columns by index, hidden
            // ones too: keep the columns in display order, hidden last (Mono keeps DisplayIndex and refuses -1).
            var order = Order.Concat(Enumerable.Range(0, Columns.Count).Select(i => Columns[i]).Except(Order))
                .Select(c => c.GridViewColumn).ToList();
            if (order.Select((c, i) => c.Index == i && c.DisplayIndex == i).All(ok => ok))
                return;
            int focusedRow = FocusedRowHandle;
            Grid.Columns.Clear();
            for (int i = 0; i < order.Count; i++)
            {
                try
                {
                    order[i].DisplayIndex = -1;
                }
                catch (ArgumentOutOfRangeException)
                {
                    order[i].DisplayIndex = i;
                }
                Grid.Columns.Add(order[i]);
            }
            if (focusedRow >= 0 && FocusedRowHandle < 0)
                FocusedRowHandle = focusedRow;
        }

        internal void Bind(object list)
        {
            if (Grid.DataSource != list)
                Grid.DataSource = list;
            Grid.ClearSelection();
            CalculateSummaries();
        }

        internal void OnGridHandleCreated()
        {
            // Mono binds again (selecting a cell) when the handle is made; some versions bind only then.
            Grid.ClearSelection();
            if (RowCount != summarizedRows)
                CalculateSummaries();
        }

        /// <summary>
        /// Custom summaries are worked out only here: when the view is bound, or when its row count
        /// differs at handle creation. They are not updated when cell values change later.
        /// DevExpress recalculates them whenever the data changes, and it also computes Sum, Count
        /// and the other built-in types, which this stub never fills.
        /// </summary>
        void CalculateSummaries()
        {
            summarizedRows = RowCount;
            for (int i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i];
                for (int j = 0; j < column.Summary.Count; j++)
                {
                    var item = column.Summary[j];
                    if (item.SummaryType != SummaryItemType.Custom)
                        continue;
                    var e = new CustomSummaryEventArgs { Item = item, RowHandle = -1 };
                    CustomSummaryCalculate?.Invoke(this, e);
                    e.SummaryProcess = CustomSummaryProcess.Calculate;
                    for (int row = 0; row < RowCount; row++)
                    {
                        e.RowHandle = row;
                        CustomSummaryCalculate?.Invoke(this, e);
                    }
                    e.SummaryProcess = CustomSummaryProcess.Finalize;
                    e.RowHandle = -1;
                    CustomSummaryCalculate?.Invoke(this, e);
                    item.SummaryValue = e.TotalValue;
                }
            }
            ShowFooter();
        }

        // As in DevExpress, a summary sits in its column's footer cell: shown only while the column is visible.
        void ShowFooter()
        {
            // The footer is one line of "caption: value" texts rather than a cell under each
            // column. It appears whenever a visible column has a custom summary, whereas
            // DevExpress shows a footer only when OptionsView.ShowFooter is on.
            var parts = new List<string>();
            foreach (var column in VisibleColumns)
                for (int j = 0; j < column.Summary.Count; j++)
                    if (column.Summary[j].SummaryType == SummaryItemType.Custom)
                        parts.Add(column.HeaderText + ": " + column.Summary[j].FormatValue());
            footer.Text = string.Join("    ", parts);
            footer.Visible = parts.Count > 0;
        }

        internal void OnGridKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);

        internal void OnGridLostFocus(EventArgs e) => LostFocus?.Invoke(this, e);

        internal void OnGridScroll(ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll && !settingLeftCoord)
                LeftCoordChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            var column = e.ColumnIndex >= 0 ? Grid.Columns[e.ColumnIndex].Tag as GridColumn : null;
            if (e.RowIndex < 0 || column == null || CustomDrawCell == null)
                return;
            // Only the Appearance colors are taken from the handler, and they are applied to both
            // the normal and the selected style. DevExpress's args also carry graphics, bounds and
            // Handled, for drawing the cell oneself.
            var args = new RowCellCustomDrawEventArgs(e.RowIndex, column, e.Value);
            CustomDrawCell(this, args);
            if (!args.Appearance.BackColor.IsEmpty)
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = args.Appearance.BackColor;
            if (!args.Appearance.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = args.Appearance.ForeColor;
        }
    }

    class ViewGrid : DataGridView
    {
        // Mono's HorizontalScrollingOffset setter only stores the number; its scroll bar handler does the scrolling.
        static readonly MethodInfo monoScrollHandler =
            typeof(DataGridView).GetMethod("OnHScrollBarScroll", BindingFlags.NonPublic | BindingFlags.Instance);
        readonly GridView view;

        internal ViewGrid(GridView view)
        {
            this.view = view;
            Dock = DockStyle.Fill;
            // The grid is read-only, whereas a DevExpress GridView lets cells be edited unless
            // editing is turned off.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AutoGenerateColumns = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            MultiSelect = true;
            // Copying is disabled, and selected cells get the same white and black as the rest.
            // Selection therefore shows only where a CustomDrawCell handler colors it, unlike
            // DevExpress, which highlights selected cells itself and copies them with Ctrl+C.
            ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            DefaultCellStyle.BackColor = DefaultCellStyle.SelectionBackColor = Color.White;
            DefaultCellStyle.ForeColor = DefaultCellStyle.SelectionForeColor = Color.Black;
            BindingContext = new BindingContext();
        }

        internal void ScrollHorizontally(int offset)
        {
            var bar = HorizontalScrollBar;
            int max = bar.Visible ? bar.Maximum - bar.LargeChange + 1 : Visible ? 0 : int.MaxValue;
            offset = Math.Max(0, Math.Min(offset, max));
            try
            {
                HorizontalScrollingOffset = offset;
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
            if (monoScrollHandler == null || !bar.Visible)
                return;
            int old = bar.Value;
            bar.Value = offset;
            monoScrollHandler.Invoke(this, new object[]
            {
                bar, new ScrollEventArgs(ScrollEventType.ThumbPosition, old, offset, ScrollOrientation.HorizontalScroll)
            });
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            view.OnGridHandleCreated();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            view.OnGridKeyDown(e);
            if (!e.Handled)
                base.OnKeyDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            view.OnGridLostFocus(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            view.GridControl?.SetFocusedView(view);
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            view.OnGridScroll(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            view.GridControl?.OnFocusedRowChanged(view);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            view.OnGridCellFormatting(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    public class BandedGridView : GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
    }
}
