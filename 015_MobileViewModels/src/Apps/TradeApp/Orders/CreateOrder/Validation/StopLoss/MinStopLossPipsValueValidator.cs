using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Stop loss pips are negative (a loss), so the stop loss keeps its minimum distance when the pips
/// are at or below minus that distance. The isMarket flag only selects the message wording.
/// </summary>
public class MinStopLossPipsValueValidator : IMinStopLossPipsValueValidator
{
    private readonly bool _isMarket;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private readonly IContext<TradeSide> _tradeSideContext;

    public MinStopLossPipsValueValidator(IContext<TradeSide> tradeSideContext, bool isMarket,
        IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _tradeSideContext = tradeSideContext;
        _isMarket = isMarket;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
    }

    public string? GetErrorOrNull(bool isGuaranteedStopLoss, decimal pipsValue, decimal? minGuaranteedStopLossDistance, decimal? minStopLossDistance)
    {
        var minDistance = isGuaranteedStopLoss ? minGuaranteedStopLossDistance : minStopLossDistance;
        if (!HasError(pipsValue, minDistance))
            return null;

        return _protectionValidationMessageProvider.GetMinimumDistanceForStopLossErrorMessage(minDistance,
            _tradeSideContext.Value, _isMarket);
    }

    public bool HasError(decimal pipsValue, decimal? minPipsValue)
    {
        // With a minimum of 5, -4.9 fails and -5 passes. No minimum means no error.
        return minPipsValue.HasValue && pipsValue > -minPipsValue.Value;
    }
}
