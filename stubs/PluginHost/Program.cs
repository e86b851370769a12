// Stand-in for the ERP host program: it reads its settings, opens the connection, creates the
// report plug-in, hands it the connection, the user's cost right and the export folder, and runs it.
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using Sto_Product_RepALL;

namespace PluginHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreatePlugin(ConfigurationManager.AppSettings["ConnectionString"],
                bool.Parse(ConfigurationManager.AppSettings["CostRight"]), ConfigurationManager.AppSettings["ExportFolder"]));
        }

        /// <summary>The plug-in as the host sets it up.</summary>
        public static PMain CreatePlugin(string connectionString, bool costRight, string exportFolder)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            PMain plugin = new PMain { Conn = conn, CostRight = costRight, ExportFolder = exportFolder };
            plugin.FormClosed += (s, e) => conn.Dispose();
            return plugin;
        }
    }
}
