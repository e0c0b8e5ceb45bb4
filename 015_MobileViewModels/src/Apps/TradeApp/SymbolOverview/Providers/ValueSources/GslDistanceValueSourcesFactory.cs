/*
 * Builds the GSL distance value sources for a given symbol. The shared services are injected once
 * and passed into each new source. Every create call constructs a separate
 * CurrentGslDistanceValueSource, so each formatted source gets its own distance source, clock
 * subscription and schedule fetch. Disposing a formatted source also disposes its distance source.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.GuaranteedStopLoss;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

[Export(InstanceKind.PerDependency, typeof(IGslDistanceValueSourcesFactory))]
public class GslDistanceValueSourcesFactory : IGslDistanceValueSourcesFactory
{
    private readonly IActiveStateClockService _activeStateClockService;
    private readonly IGslScheduleRepository _gslScheduleRepository;
    private readonly IGslScheduleService _gslScheduleService;
    private readonly IPointsToPipsConverter _pointsToPipsConverter;
    private readonly ITimeService _timeService;

    public GslDistanceValueSourcesFactory(
        ITimeService timeService,
        IGslScheduleService gslScheduleService,
        IGslScheduleRepository gslScheduleRepository,
        IActiveStateClockService activeStateClockService,
        IPointsToPipsConverter pointsToPipsConverter)
    {
        _timeService = timeService;
        _gslScheduleService = gslScheduleService;
        _gslScheduleRepository = gslScheduleRepository;
        _activeStateClockService = activeStateClockService;
        _pointsToPipsConverter = pointsToPipsConverter;
    }

    public IValueSourcePerDependency<string?> CreateFormattedGslDistanceInPips(ISymbol symbolModel)
    {
        // The same symbol goes to the formatter, which reads its digit information, and to the
        // distance source, which reads its schedule id and minimum distance.
        return new FormattedGslDistanceInPipsValueSource(
            symbolModel,
            CreateCurrentGslDistanceValueSource(symbolModel),
            _pointsToPipsConverter);
    }

    public IValueSourcePerDependency<string?> CreateFormattedGslDistanceInPercents(ISymbol symbolModel)
    {
        return new FormattedGslDistanceInPercentsValueSource(CreateCurrentGslDistanceValueSource(symbolModel));
    }

    /// <summary>
    /// Returns a new source on each call, already subscribed to the clock and the repository. The
    /// caller owns it and disposes it to remove those subscriptions.
    /// </summary>
    public IValueSourcePerDependency<decimal?> CreateCurrentGslDistanceValueSource(ISymbol symbolModel)
    {
        return new CurrentGslDistanceValueSource(
            _timeService,
            _gslScheduleService,
            symbolModel,
            _gslScheduleRepository,
            _activeStateClockService);
    }
}
