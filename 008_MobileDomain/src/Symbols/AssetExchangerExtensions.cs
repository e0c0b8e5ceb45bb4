/*
 * Reads an exchanger's rate as the result of exchanging an amount of one.
 */
using Mobile.Domain.Symbols.Exchangers;

namespace Mobile.Domain.Symbols
{
    public static class AssetExchangerExtensions
    {
        public static decimal GetExchangeRate(this IAssetExchanger exchanger)
        {
            return exchanger.Exchange(1);
        }
    }
}
