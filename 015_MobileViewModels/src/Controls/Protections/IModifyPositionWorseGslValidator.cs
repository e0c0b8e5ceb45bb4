/*
 * Checks a modified stop-loss against the original one and the guaranteed flag, and exposes an
 * Invalidated event and disposal. Either stop-loss price may be null.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionWorseGslValidator : IDisposable
    {
        event Action? Invalidated;
        bool IsValid(TradeSide tradeSide, decimal? originalStopLoss, bool isGuaranteedStopLoss, decimal? modifiedStopLosPrice);
    }
}
