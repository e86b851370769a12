/*
 * Creates the ResourceManager for this assembly's Sto_Product_RepALL.Resources resources on first
 * read, and hands back that same instance on later reads.
 */
using System.Resources;

namespace Sto_Product_RepALL
{
    /// <summary>The plug-in's SQL texts (Resources.resx).</summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Sto_Product_RepALL.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }
    }
}
