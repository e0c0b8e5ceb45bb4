/*
 * Defines order error codes with only two distinct failures, and every alias shares its number
 * with an earlier name.
 */
namespace Mobile.Domain.Trading.Orders
{
    public enum OrderErrorType
    {
        Unknown = 0,
        ShortTradingNotAllowed = 1,
        TradeNoMoney = 2,
        /// <summary>
        /// These aliases equal 1 and 2, so code cannot tell them apart and Enum.ToString may print
        /// either name; None equals Unknown, which is 0 and the default.
        /// </summary>
        NoShortTradingAllowed = ShortTradingNotAllowed,
        NoMargin = TradeNoMoney,
        None = Unknown,
    }
}
