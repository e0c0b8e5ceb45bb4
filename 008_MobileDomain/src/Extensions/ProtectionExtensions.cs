using Mobile.Domain.Protection;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Extensions
{
    public static class ProtectionExtensions
    {
        /// <summary>
        /// Gives +1 or -1. Buy take-profit and Sell stop-loss give 1; the other two give -1. Any
        /// type other than LanmeTor counts as the -1 factor.
        /// </summary>
        public static int GetDirectionCoefficient(this IProtection protection)
        {
            var sideCoefficient = (protection.TradeSide == TradeSide.Buy)
        ? 1
        : -1;

            var protectionTypeCoefficient =
                protection.ProtectionType == ProtectionType.LanmeTor 
                    ? 1
                    : -1;

            return checked(sideCoefficient * protectionTypeCoefficient);
        }

        /// <summary>
        /// True unless both prices are set and equal, so a null on either side counts as a change.
        /// </summary>
        public static bool HasProtectionPriceChanges(this IProtection protection, double? newPrice)
        {
            return !(protection.ProtectionPrice.HasValue && newPrice.HasValue && protection.ProtectionPrice.Value ==
                     (decimal)newPrice);
        }
    }
}
