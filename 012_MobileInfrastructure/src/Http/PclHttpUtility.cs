/*
 * Parses a URI's query into an unescaped key-value dictionary; for example, "?a=1&b=x%20y" gives
 * a=1 and b="x y".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Http
{
    public static class PclHttpUtility
    {
        public static Dictionary<string, string> ParseQueryString(Uri uri)
        {
            // Pieces without exactly one '=' are dropped, an empty query yields an empty
            // dictionary, and a repeated key makes ToDictionary throw.
            return uri.Query
                .Substring(uri.Query.IndexOf('?') + 1)
                .Split('&')
                .Select(o => o.Split('='))
                .Where(items => items.Count() == 2)
                .ToDictionary(
                    pair => Uri.UnescapeDataString(pair[0]),
                    pair => Uri.UnescapeDataString(pair[1]));
        }
    }
}
