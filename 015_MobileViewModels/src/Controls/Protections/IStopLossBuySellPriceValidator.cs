/*
 * Checks a stop-loss price using a guaranteed flag and both the guaranteed and ordinary limits,
 * returning error text or null.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IStopLossBuySellPriceValidator
    {
        string? GetErrorOrNull(TradeSide tradeSide, bool isGuaranteedStopLoss, decimal protectionPrice, decimal guaranteedStopLossLimit, decimal stopLossLimit);
    }
}
