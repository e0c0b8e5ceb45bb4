/*
 * Maps between pending order types and general order types, tells which order types count as
 * pending, and gives each pending type a localized title.
 */
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Extensions
{
    public static class PendingOrderTypeExtensions
    {
        /// <summary>
        /// A one-to-one mapping over Limit, Stop, StopLimit and MarketOnOpen. Any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static OrderType ToOrderType(this PendingOrderType pendingOrderType)
        {
            switch (pendingOrderType)
            {
                case PendingOrderType.Limit:
                    return OrderType.Limit;
                case PendingOrderType.Stop:
                    return OrderType.Stop;
                case PendingOrderType.StopLimit:
                    return OrderType.StopLimit;
                case PendingOrderType.MarketOnOpen:
                    return OrderType.MarketOnOpen;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pendingOrderType));
            }
        }
        
        /// <summary>
        /// The reverse of ToOrderType. Any order type outside those four has no pending
        /// counterpart, so it throws.
        /// </summary>
        public static PendingOrderType ToPendingOrderType(this OrderType orderType)
        {
            switch (orderType)
            {
                case OrderType.Limit:
                    return PendingOrderType.Limit;
                case OrderType.Stop:
                    return PendingOrderType.Stop;
                case OrderType.StopLimit:
                    return PendingOrderType.StopLimit;
                case OrderType.MarketOnOpen:
                    return PendingOrderType.MarketOnOpen;
                default:
                    throw new ArgumentOutOfRangeException(nameof(orderType));
            }
        }

        public static bool IsOrderTypePending(this OrderType orderType)
        {
            // Only Limit, Stop and StopLimit return true. MarketOnOpen returns false here even
            // though ToPendingOrderType accepts it.
            switch (orderType)
            {
                case OrderType.Limit:
                case OrderType.Stop:
                case OrderType.StopLimit:
                    return true;
                default:
                    return false;
            }
        }

        public static string ToTitle(this PendingOrderType pendingOrderType)
        {
            // There is no MarketOnOpen case, so a MarketOnOpen value reaches the default branch
            // and throws ArgumentOutOfRangeException.
            switch (pendingOrderType)
            {
                case PendingOrderType.Limit:
                    return MobileStrings.Limit;
                case PendingOrderType.Stop:
                    return MobileStrings.Stop;
                case PendingOrderType.StopLimit:
                    return MobileStrings.StopLimit;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pendingOrderType));
            }
        }
    }
}
