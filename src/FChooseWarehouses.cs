/*
 * Lists every row of the [倉庫] table in a grid with a leading tick column and pre-ticks rows found
 * in s_warehouse_ids. Only the ticks can be changed, and they stay in ds.Tables[tMainTable]. The
 * two buttons carry DialogResult.OK and DialogResult.Cancel and are set as AcceptButton and
 * CancelButton.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Sto_Product_RepALL
{
    /// <summary>倉庫選擇: 勾選要列入報表的倉庫.</summary>
    public class FChooseWarehouses : FormPlugin
    {
        public string s_warehouse_ids = string.Empty;
        public DataSet ds = new DataSet();
        public string tMainTable = "倉庫";
        private DataGridView warehouseGrid = new DataGridView();

        public FChooseWarehouses()
        {
            Text = "選擇倉庫";
            Width = 400;
            Height = 400;
            Button okButton = new Button { Text = "確定", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            warehouseGrid.Dock = DockStyle.Fill;
            warehouseGrid.AllowUserToAddRows = false;
            warehouseGrid.AllowUserToDeleteRows = false;
            Controls.Add(warehouseGrid);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Load += OnLoad;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            using (SqlDataAdapter da = new SqlDataAdapter("SELECT [warehouse_id], [warehouse_name] FROM [倉庫]", Conn))
                da.Fill(ds, tMainTable);
            DataTable table = ds.Tables[tMainTable];
            // SetOrdinal(0) moves the tick column to the front, so the grid, bound afterwards,
            // shows it leftmost.
            table.Columns.Add("勾選", typeof(bool)).SetOrdinal(0);
            foreach (DataRow dr in table.Rows)
                dr["勾選"] = ("," + s_warehouse_ids + ",").Contains(",'" + dr["warehouse_id"] + ",");
            foreach (DataColumn col in table.Columns)
                col.ReadOnly = col.ColumnName != "勾選";
            warehouseGrid.DataSource = table;
        }
    }
}
