/*
 * Decides whether the local watchlist models already match a list fetched from the cloud. Both
 * sequences must be non-null and the same length. Each local model must find a cloud watchlist
 * with the same key that passes the per-item check. Position in either list does not matter.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
    [Export(InstanceKind.Instance, typeof (ICloudWatchlistsEqualer))]
    public class CloudWatchlistsEqualer : ICloudWatchlistsEqualer
    {
        public bool AreEqualTo(IEnumerable<IDynamicWatchlistModel> source, IEnumerable<CIdCloudWatchlist> target)
        {
            if (source == null || target == null)
                return false;

            var sourcesList = source.ToList();
            var targetsList = target.ToList();

            if (sourcesList.Count != targetsList.Count)
                return false;

            foreach (var sourceWatchList in sourcesList) 
            { 
                // Each model scans the cloud list, and the first cloud entry with the same key is
                // the one compared.
                var matchedWatchList = targetsList.FirstOrDefault(t => t.Key == sourceWatchList.Key); 
                if (matchedWatchList == null || !AreEqualTo(sourceWatchList, matchedWatchList)) 
                    return false; 
            }

            return true;
        }

        /// <summary>
        /// Versions must match first; then symbols count as equal when the local model has none, or
        /// when the cloud symbol names equal the local ones in the same order.
        /// </summary>
        private static bool AreEqualTo(IDynamicWatchlistModel source, CIdCloudWatchlist target)
        {
            if (!Equals(source.Version, target.Version))
                return false;

            var targetWatchlistNames = target.Symbols?.Select(item => item.SymbolName);
            var emptySymbols = source.Symbols.Length == 0;
            var isEqualSymbols = targetWatchlistNames != null && source.Symbols.SequenceEqual(targetWatchlistNames);

            // Example: local version 3 with no symbols against cloud version 3 with [A, B] is
            // equal; local [A, B] against cloud [B, A] is not.
            return emptySymbols || isEqualSymbols;
        }
    }
}
