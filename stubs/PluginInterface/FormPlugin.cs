// Stand-in for the ERP host's plug-in SDK (PluginInterface): the base form that the host hands its
// connection, rights and settings to, and the helpers it offers every plug-in.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace PluginInterface
{
    public class FormPlugin : Form
    {
        private SqlConnection conn;
        /// <summary>The host's connection; DBRes reads through it too.</summary>
        public SqlConnection Conn
        {
            get { return conn; }
            set { conn = value; DBRes.Conn = value; }
        }
        /// <summary>The cost right that the host hands in; SetPermissionVars() takes it over.</summary>
        public bool CostRight { get; set; }
        /// <summary>The host's export folder for ToExcel.</summary>
        public string ExportFolder { get; set; }
        /// <summary>False when the host wants no message box for errors.</summary>
        public bool ShowErrMsgBox { get; set; } = true;
        /// <summary>The last error message given to SetOrShowErrMsg.</summary>
        public string ErrMsg { get; private set; }

        public bool is_can_see_cost;

        public void SetPermissionVars()
        {
            is_can_see_cost = CostRight;
        }

        public void ShowLoading(MethodInvoker work)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try { work(); }
            finally { Cursor.Current = old; }
        }

        public void SetOrShowErrMsg(string msg)
        {
            ErrMsg = msg;
            if (ShowErrMsgBox)
                MessageBox.Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>The grid's visible columns (by caption) and rows, tab-separated, to ExportFolder/title.xls.</summary>
        public void ToExcel(string title, GridControl grid)
        {
            Directory.CreateDirectory(ExportFolder);
            StringBuilder sb = new StringBuilder();
            foreach (string line in GridLines(grid))
                sb.Append(line).Append("\r\n");
            File.WriteAllText(Path.Combine(ExportFolder, title + ".xls"), sb.ToString(), Encoding.UTF8);
        }

        /// <summary>A print preview of the title and the grid's visible rows: the page as it would print.</summary>
        public void ShowPrint(GridControl grid, string title)
        {
            string[] lines = GridLines(grid);
            int lineHeight = Font.Height + 2;
            Bitmap page = new Bitmap(827, Math.Max(1169, 100 + lines.Length * lineHeight));
            using (Graphics g = Graphics.FromImage(page))
            using (Font titleFont = new Font(Font.FontFamily, 14, FontStyle.Bold))
            {
                g.Clear(Color.White);
                g.DrawString(title, titleFont, Brushes.Black, 40, 30);
                for (int i = 0; i < lines.Length; i++)
                    g.DrawString(lines[i].Replace("\t", "    "), Font, Brushes.Black, 40, 80 + i * lineHeight);
            }
            Form preview = new Form { Text = title, Owner = this, Width = 880, Height = 700, AutoScroll = true };
            preview.Controls.Add(new PictureBox { Image = page, Size = page.Size });
            preview.FormClosed += (s, e) => page.Dispose();
            preview.Show();
        }

        private static string[] GridLines(GridControl grid)
        {
            GridView view = (GridView)grid.MainView;
            string[] lines = new string[view.RowCount + 1];
            lines[0] = string.Join("\t", view.VisibleColumns.ConvertAll(c => string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption));
            for (int i = 0; i < view.RowCount; i++)
                lines[i + 1] = string.Join("\t", view.VisibleColumns.ConvertAll(c => view.GetRowCellDisplayText(i, c)));
            return lines;
        }
    }
}
