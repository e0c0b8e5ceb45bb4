using System.Collections.Generic;
using Core.Container;
using System;
using System.Linq;

namespace Mobile.ViewModels.Services
{
    public interface IUriParsingService
    {
        Dictionary<string, string> ParceFragment(string fragment);
        Dictionary<string, string> ParceQuery(string query);
        UriParcingResult ParceUrl(string url);
    }

    /// <summary>
    /// Service to parce key/value arguments in the URIs
    /// </summary>
    [Export(InstanceKind.Lazy, typeof(IUriParsingService))]
    public class UriParsingService : IUriParsingService
    {
        private readonly char[] _fragmentsSeparator = { '&' };
        private static readonly char[] _keyValueSeparator = { '=' };

        /// <summary>
        ///     Parce url to <see cref="UriParcingResult"/>, the results contain dictionary collections of query and fragments.
        /// </summary>
        /// <param name="url">Url to parce</param>
        /// <returns>Parced results</returns>
        public UriParcingResult ParceUrl(string url)
        {
            // Uri(string) throws UriFormatException for relative or malformed input, so callers
            // must pass an absolute URL.
            var uri = new Uri(url);
            return new UriParcingResult(ParceQuery(uri.Query), ParceFragment(uri.Fragment));
        }

        /// <summary>
        ///     Parce string containing query of the URI.
        /// </summary>
        /// <param name="query">Query to parce</param>
        /// <returns>Parced query key/value pairs</returns>
        public Dictionary<string, string> ParceQuery(string query)
        {
            var content = RemovePrefix("?", query);
            return ConvertToDictionary(content);
        }

        /// <summary>
        ///     Parce string containing fragment of the URI.
        /// </summary>
        /// <param name="fragment">Fragment to parce</param>
        /// <returns>Parced fragment key/value pairs</returns>
        public Dictionary<string, string> ParceFragment(string fragment)
        {
            var content = RemovePrefix("#", fragment);
            return ConvertToDictionary(content);
        }

        /// <summary>
        /// Splits on '&amp;' and drops empty segments, so "a=1&amp;&amp;b=2" gives two pairs and an
        /// empty string gives an empty dictionary. A repeated key keeps its last value.
        /// </summary>
        private Dictionary<string, string> ConvertToDictionary(string fragmentString)
        {
            var keyValues = fragmentString
                .Split(_fragmentsSeparator, StringSplitOptions.RemoveEmptyEntries)
                .Select(SplitByKeyAndValue);

            var result = new Dictionary<string, string>();

            foreach (var keyValue in keyValues)
            {
                result[keyValue.Key] = keyValue.Value;
            }

            return result;
        }

        private static string RemovePrefix(string prefix, string source)
        {
            // Removes at most one leading prefix. Uri.Query and Uri.Fragment include it when they
            // are non-empty and are empty otherwise.
            return source.StartsWith(prefix) ? source.Remove(0, prefix.Length) : source;
        }

        /// <summary>
        ///     Split argument to key and value at first '=' symbol occurrence.
        /// </summary>
        /// <param name="s">Argument</param>
        /// <returns>Key/value pair</returns>
        /// <example>
        ///     "order=multiple=value" as input will result in a pair like { key = "order", value = "multiple=value" }
        /// </example>
        private static KeyValuePair<string, string> SplitByKeyAndValue(string s)
        {
            var keyValue = s.Split(_keyValueSeparator, 2);
            // Unescaping happens after the split, so an encoded "%3D" or "%26" stays inside the
            // key or value.
            var key = Uri.UnescapeDataString(keyValue[0]);
            // A segment without '=' maps to a null value, so "flag" gives { "flag", null }.
            var value = keyValue.Length == 2 ? Uri.UnescapeDataString(keyValue[1]) : null;

            return new KeyValuePair<string, string>(key, value);
        }
    }
}
