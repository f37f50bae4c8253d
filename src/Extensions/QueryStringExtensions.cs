using System;
using System.Linq;

namespace Elvirix.Extensions
{
    public static class QueryStringExtensions
    {
        /// <summary>
        /// "name=value&amp;…" from the object's public properties, values URL-encoded, nulls left out.
        /// </summary>
        public static string GetQueryString(this object obj)
        {
            return string.Join("&", obj.GetType().GetProperties()
                .Select(p => new { p.Name, Value = p.GetValue(obj) })
                .Where(p => p.Value != null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value.ToString())));
        }
    }
}
