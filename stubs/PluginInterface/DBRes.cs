// Stand-in for the ERP host's plug-in SDK (PluginInterface): data and resource helpers.
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Resources;

namespace PluginInterface
{
    public static class DBRes
    {
        /// <summary>The host's connection, handed on by FormPlugin.Conn.</summary>
        public static SqlConnection Conn;

        /// <summary>Reads the whole host table <paramref name="name"/> into ds.Tables[table].</summary>
        public static void Fill(DataSet ds, string name, string table)
        {
            using (SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM [" + name + "]", Conn))
                da.Fill(ds, table);
        }
    }

    public static class _static
    {
        /// <summary>The host's shared resources; its button images are blank placeholders here.</summary>
        public static readonly ResourceManager rm = new BlankImages();

        private class BlankImages : ResourceManager
        {
            public override object GetObject(string name)
            {
                return new Bitmap(16, 16);
            }
        }
    }
}
