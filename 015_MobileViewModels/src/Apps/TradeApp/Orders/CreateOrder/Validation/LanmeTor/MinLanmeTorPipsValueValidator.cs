/*
 * Checks pips values against a minimum distance and builds the matching error message. The trade
 * side and the market/pending flag are passed to the shared message provider.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public class MinLanmeTorPipsValueValidator : IMinLanmeTorPipsValueValidator
{
    private readonly bool _isMarket;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private readonly IContext<TradeSide> _tradeSideContext;

    public MinLanmeTorPipsValueValidator(IContext<TradeSide> tradeSideContext, bool isMarket,
        IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _tradeSideContext = tradeSideContext;
        _isMarket = isMarket;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
    }

    /// <summary>
    /// The trade side is read when the message is built, so the message follows the current side.
    /// </summary>
    public string? GetErrorMessage(decimal? minLanmeTorDistance)
    {
        return _protectionValidationMessageProvider.GetMinimumDistanceForLanmeTorErrorMessage(minLanmeTorDistance,
            _tradeSideContext.Value, _isMarket);
    }

    public bool HasError(decimal pipsValue, decimal? minPipsValue)
    {
        // Example: pips 5 with minimum 8 is an error; pips 8 with minimum 8 is not; a null minimum
        // is never an error.
        return minPipsValue.HasValue && pipsValue < minPipsValue;
    }
}
