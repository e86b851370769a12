/*
 * Treats null, DBNull.Value and the empty string as empty; whitespace and every other value count
 * as present.
 */
using System;

namespace Sto_Product_RepALL
{
    internal static class NULL
    {
        /// <summary>True for null, DBNull.Value and "".</summary>
        public static bool Contains(object value)
        {
            return value == null || value == DBNull.Value || (value is string && (string)value == string.Empty);
        }
    }
}
