/*
 * Builds order-related value sources, injecting the shared services each one needs so callers only
 * supply the order data. Every call returns a new source, and the caller owns it: the distance
 * source subscribes to two quote sources made through the shifted quote factory and releases them
 * only in its Dispose. The container attribute registers this factory per dependency, so each
 * consumer receives its own factory instance.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Time;

namespace Mobile.ViewModels.ValueSources.Orders;

[Export(InstanceKind.InstancePerDependency, new[] { typeof(IOrderValuesFactory) })]
public class OrderValuesFactory : IOrderValuesFactory
{
    private readonly IActiveStateClockService _activeStateClockService;
    private readonly IPipsCalculationService _pipsCalculationService;
    private readonly IShiftedQuoteValueSourceFactory _shiftedQuoteValueSourceFactory;
    private readonly ITimeDistanceCalculator _timeDistanceCalculator;
    private readonly IUserTimeService _userTimeService;

    public OrderValuesFactory(
        IPipsCalculationService pipsCalculationService,
        IUserTimeService userTimeService,
        ITimeDistanceCalculator timeDistanceCalculator,
        IShiftedQuoteValueSourceFactory shiftedQuoteValueSourceFactory,
        IActiveStateClockService activeStateClockService)
    {
        _pipsCalculationService = pipsCalculationService;
        _userTimeService = userTimeService;
        _timeDistanceCalculator = timeDistanceCalculator;
        _shiftedQuoteValueSourceFactory = shiftedQuoteValueSourceFactory;
        _activeStateClockService = activeStateClockService;
    }

    // The price and trigger method are passed through unchanged; a null trigger method keeps the
    // order side when the quote is chosen.
    public IValueSourcePerDependency<decimal?> CreateCurrentDistanceValue(
        ISymbol symbol,
        TradeSide orderTradeSide,
        decimal price,
        OrderTriggerMethod? stopTriggerMethod)
    {
        return new CurrentDistanceValueSource(
            symbol,
            orderTradeSide,
            price,
            _pipsCalculationService,
            _shiftedQuoteValueSourceFactory,
            stopTriggerMethod);
    }

    // The expiration time becomes the fixed target the duration is measured to.
    public IValueSourcePerDependency<string> CreateDurationValue(DateTime expirationDateTime)
    {
        return new DurationValueSource(
            expirationDateTime,
            _userTimeService,
            _timeDistanceCalculator,
            _activeStateClockService);
    }
}
