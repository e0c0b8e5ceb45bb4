/*
 * Supplies error texts for stop-loss and LanmeTor bounds. Each method takes the trade side and the
 * isMarket flag, so an implementation can word the message against market quotes or against an
 * entry price.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Validation.Protection
{
    public interface IProtectionValidationMessageProvider
    {
        string GetStopLossMaximumValueErrorMessage(TradeSide tradeSide, bool isMarket);
        string GetMinimumDistanceForStopLossErrorMessage(decimal? minDistance, TradeSide tradeSide, bool isMarket);

        string GetLanmeTorMinimumValueErrorMessage(TradeSide tradeSide, bool isMarket);
        string GetMinimumDistanceForLanmeTorErrorMessage(decimal? minDistance, TradeSide tradeSide, bool isMarket);
    }
}
