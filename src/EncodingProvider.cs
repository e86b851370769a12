using System.Resources;

namespace Sto_Product_RepALL
{
    /// <summary>The plug-in's SQL texts (Resources.resx).</summary>
    internal static class EncodingProvider
    {
        private static ResourceManager resources;

        public static ResourceManager ca()
        {
            if (resources == null)
                resources = new ResourceManager("Sto_Product_RepALL.Resources", typeof(EncodingProvider).Assembly);
            return resources;
        }
    }
}
