// Stand-in for the DevExpress WinForms controls (outside code that cannot be had here): the grid control.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl
    {
        readonly Panel top = new Panel { Dock = DockStyle.Fill };
        readonly Panel bottom = new Panel { Dock = DockStyle.Bottom, Visible = false };
        BaseView mainView;
        BaseView focusedView;
        object dataSource;
        GridView levelView;
        DataRow levelRow;
        bool binding;

        public GridControl()
        {
            Views = new ViewCollection(this);
            LevelTree = new GridLevelTree(this);
            Controls.Add(top);
            Controls.Add(bottom);
            bottom.Height = Height * 2 / 5;
        }

        public ViewCollection Views { get; }

        public GridLevelTree LevelTree { get; }

        public BaseView FocusedView => focusedView ?? mainView;

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null && !Views.Contains(value))
                    Views.Add(value);
                top.Controls.Clear();
                if (Main != null)
                    top.Controls.Add(Main.Host);
                Rebind();
            }
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Rebind(); }
        }

        GridView Main => mainView as GridView;

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            bottom.Height = Height * 2 / 5;
        }

        void Rebind()
        {
            if (Main == null)
                return;
            var table = dataSource as DataTable;
            binding = true;
            try
            {
                Main.Bind(table != null ? table.DefaultView : dataSource);
            }
            finally
            {
                binding = false;
            }
            UpdateLevel(true);
        }

        /// <summary>
        /// The level view sits in a bottom panel and shows the focused master row's children under
        /// the first level node's relation only. A DevExpress grid nests detail views under
        /// expandable master rows and uses every level node.
        /// </summary>
        internal void UpdateLevel(bool force)
        {
            var node = LevelTree.Nodes.Count > 0 ? LevelTree.Nodes[0] : null;
            var view = node?.LevelTemplate as GridView;
            if (view != levelView)
            {
                if (levelView != null)
                {
                    levelView.Bind(null);
                    bottom.Controls.Remove(levelView.Host);
                }
                levelView = view;
                force = true;
                if (view != null)
                    bottom.Controls.Add(view.Host);
            }
            bottom.Visible = view != null;
            if (view == null)
                return;
            var row = Main?.FocusedRow;
            if (!force && row?.Row == levelRow)
                return;
            levelRow = row?.Row;
            bool related = row != null && row.Row.Table.ChildRelations.Contains(node.RelationName);
            view.Bind(related ? row.CreateChildView(node.RelationName) : null);
        }

        internal void OnFocusedRowChanged(GridView view)
        {
            if (view == mainView && !binding)
                UpdateLevel(false);
        }

        internal void SetFocusedView(BaseView view)
        {
            if (focusedView == view)
                return;
            focusedView = view;
            Main?.Grid.Invalidate();
            levelView?.Grid.Invalidate();
        }
    }

    public class ViewCollection
    {
        readonly GridControl grid;
        readonly List<BaseView> list = new List<BaseView>();

        internal ViewCollection(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count => list.Count;

        public BaseView this[int index] => list[index];

        public void Add(BaseView view)
        {
            list.Add(view);
            view.GridControl = grid;
        }

        internal bool Contains(BaseView view) => list.Contains(view);
    }

    public class GridLevelTree
    {
        internal GridLevelTree(GridControl grid)
        {
            Nodes = new GridLevelNodeCollection(grid);
        }

        public GridLevelNodeCollection Nodes { get; }
    }

    public class GridLevelNodeCollection
    {
        readonly GridControl grid;
        readonly List<GridLevelNode> list = new List<GridLevelNode>();

        internal GridLevelNodeCollection(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count => list.Count;

        public GridLevelNode this[int index] => list[index];

        public GridLevelNode Add(string relationName, BaseView levelView)
        {
            var node = new GridLevelNode { RelationName = relationName, LevelTemplate = levelView };
            list.Add(node);
            if (levelView != null)
                levelView.GridControl = grid;
            grid.UpdateLevel(true);
            return node;
        }

        public void Clear()
        {
            list.Clear();
            grid.UpdateLevel(true);
        }
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
    }
}
