/*
 * Decides whether a risk/reward order's type should change, based on where its entry price sits
 * relative to the current quote. For a buy the entry is compared with ask, and for a sell with
 * bid. The result is always assigned, and the method returns true only when it differs from the
 * type passed in.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Drawings.RiskReward.Helpers
{
    public static class MainThreadRiskRewardDrawingCalculationHelper
    {
        public static bool TryGetOrderTypeAccordingToDirection(RiskRewardOrderType orderType,
            TradeSide orderDirection, decimal entryPrice,
            decimal? bid, decimal? ask, out RiskRewardOrderType result)
        {
            // A direction other than Buy or Sell keeps the type, so the method returns false.
            result = orderDirection switch
            {
                TradeSide.Buy => GetOrderTypeForBuyOrder(),
                TradeSide.Sell => GetOrderTypeForSellOrder(),
                _ => orderType
            };

            return result != orderType;

            RiskRewardOrderType GetOrderTypeForBuyOrder()
            {
                // The pattern "is Market or StopLimit" binds tighter than &&. If ask is null, the
                // lifted comparison is false and no branch matches. Example with ask 100: entry
                // 105 with Market gives Stop and returns true.
                if (entryPrice > ask && orderType is RiskRewardOrderType.Market or RiskRewardOrderType.StopLimit)
                {
                    return RiskRewardOrderType.Stop;
                }

                // With ask 100 and entry 95, Stop becomes Limit, while Limit stays Limit and
                // returns false. An entry equal to the ask matches neither branch.
                if (entryPrice < ask && orderType is RiskRewardOrderType.Stop or RiskRewardOrderType.Limit)
                {
                    return RiskRewardOrderType.Limit;
                }
                return orderType;
            }

            RiskRewardOrderType GetOrderTypeForSellOrder()
            {
                // This mirrors the buy side against bid. With bid 50, entry 52 turns Stop into
                // Limit, and entry 48 turns Market or StopLimit into Stop. A null bid matches
                // neither branch.
                if (entryPrice > bid && orderType is RiskRewardOrderType.Stop or RiskRewardOrderType.Limit)
                {
                    return RiskRewardOrderType.Limit;
                }

                if (entryPrice < bid && orderType is RiskRewardOrderType.Market or RiskRewardOrderType.StopLimit)
                {
                    return RiskRewardOrderType.Stop;
                }
                return orderType;
            }
        }
    }

}
