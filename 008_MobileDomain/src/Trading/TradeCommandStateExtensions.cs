using System;

namespace Mobile.Domain.Trading
{
    public static class TradeCommandStateExtensions
    {
        /// <summary>
        /// Created and CreationInProgress count as success. InMarket and unlisted states throw,
        /// which is why ToPromise handles InMarket first.
        /// </summary>
        public static bool IsSuccess(this TradeCommandState tradeCommandState)
        {
            switch (tradeCommandState)
            {
                case TradeCommandState.Complete:
                case TradeCommandState.InProgress:
                    return true;

                case TradeCommandState.PartialFill:
                case TradeCommandState.Error:
                    return false;

                default:
                    throw new ArgumentOutOfRangeException(
                        "unknown TradeCommandState: " + tradeCommandState);
            }
        }
    }
}
