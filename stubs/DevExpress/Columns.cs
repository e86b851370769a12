// Stand-in for the DevExpress WinForms controls (outside code that cannot be had here): columns and bands.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        string fieldName = "";
        string caption = "";
        int detachedIndex = -1;
        internal readonly DataGridViewTextBoxColumn GridViewColumn = new DataGridViewTextBoxColumn { Visible = false };
        internal ColumnView View;

        public GridColumn()
        {
            GridViewColumn.Tag = this;
            Summary = new GridSummaryItemCollection();
        }

        public string Name { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value ?? "";
                GridViewColumn.Name = GridViewColumn.DataPropertyName = fieldName;
                Sync();
            }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; Sync(); }
        }

        public bool Visible
        {
            get { return VisibleIndex >= 0; }
            set
            {
                if (value != Visible)
                    VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        public int VisibleIndex
        {
            get { return View == null ? detachedIndex : View.Order.IndexOf(this); }
            set
            {
                if (View == null)
                    detachedIndex = value;
                else
                    View.MoveColumn(this, value);
            }
        }

        public GridSummaryItemCollection Summary { get; }

        internal int DetachedIndex => detachedIndex;

        internal virtual bool BandVisible => true;

        internal string HeaderText => caption == "" ? fieldName : caption;

        internal void Sync()
        {
            View?.SyncColumns();
        }
    }

    public class GridColumnCollection
    {
        readonly ColumnView view;
        readonly List<GridColumn> list = new List<GridColumn>();

        internal GridColumnCollection(ColumnView view)
        {
            this.view = view;
        }

        public int Count => list.Count;

        public GridColumn this[int index] => list[index];

        public GridColumn this[string fieldName] => list.FirstOrDefault(c => c.FieldName == fieldName);

        public void Add(GridColumn column)
        {
            list.Add(column);
            view.AttachColumn(column);
        }
    }

    public class GridSummaryItemCollection
    {
        readonly List<GridSummaryItem> list = new List<GridSummaryItem>();

        public int Count => list.Count;

        public GridSummaryItem this[int index] => list[index];

        public void Add(GridSummaryItem item)
        {
            list.Add(item);
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Columns;

    public class BandedGridColumn : GridColumn
    {
        GridBand ownerBand;

        public GridBand OwnerBand
        {
            get { return ownerBand; }
            set { ownerBand = value; Sync(); }
        }

        internal override bool BandVisible => ownerBand == null || ownerBand.Visible;
    }

    public class GridBand
    {
        bool visible = true;

        public GridBand()
        {
            Columns = new BandedGridColumnCollection(this);
        }

        public string Name { get; set; }
        /// <summary>
        /// The caption is only stored. This stub draws no band header row, whereas a DevExpress
        /// banded view shows each visible band, with its caption, above the columns it owns.
        /// </summary>
        public string Caption { get; set; }
        public BandedGridColumnCollection Columns { get; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (var view in Columns.Items.Select(c => c.View).Distinct())
                    view?.SyncColumns();
            }
        }
    }

    public class GridBandCollection
    {
        readonly List<GridBand> list = new List<GridBand>();

        public void Add(GridBand band)
        {
            list.Add(band);
        }
    }

    public class BandedGridColumnCollection
    {
        readonly GridBand band;
        internal readonly List<BandedGridColumn> Items = new List<BandedGridColumn>();

        internal BandedGridColumnCollection(GridBand band)
        {
            this.band = band;
        }

        public void Add(BandedGridColumn column)
        {
            Items.Add(column);
            column.OwnerBand = band;
        }
    }
}
