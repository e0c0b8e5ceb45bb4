using System;

namespace Mobile.Domain.Trading
{
    public static class TradeCommandStateExtensions
    {
        /// <summary>
        /// Complete and InProgress count as success, PartialFill and Error as failure. Unlisted states throw,
        /// which is why ToPromise waits on InProgress and NotExecuted commands first.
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
