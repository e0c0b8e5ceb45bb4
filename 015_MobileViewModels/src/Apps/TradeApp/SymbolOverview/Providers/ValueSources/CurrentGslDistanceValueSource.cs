/*
 * Computes the current guaranteed stop-loss distance for one symbol. It multiplies the symbol's
 * minimum distance by a schedule multiplier taken at the current UTC server time. The value stays
 * null until the schedule repository, the fetched schedule and the time service are all ready. The
 * source listens to a per-second clock tick and to repository readiness changes, fetches the
 * symbol's schedule once the repository is ready, and calls Invalidate whenever an input changes.
 * The wrapper keeps one such source for whichever symbol the symbol context holds and forwards
 * that source's invalidations.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.GuaranteedStopLoss;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

[Export(InstanceKind.Transient, typeof(ICurrentGslDistanceValueSource))]
public class CurrentGslDistanceValueSource : ValueSourcePerDependency<decimal?>, ICurrentGslDistanceValueSource
{
    private readonly IActiveStateClockService _activeStateClockService;
    private readonly IGslScheduleRepository _gslScheduleRepository;
    private readonly IGslScheduleService _gslScheduleService;
    private readonly ISymbol _symbolModel;
    private readonly ITimeService _timeService;
    /// <summary>
    /// Last schedule received for the symbol's schedule id. It is null until the first fetch
    /// succeeds and is not cleared when the repository stops being ready, which is why
    /// CalculateValue also checks IsReady.
    /// </summary>
    private GslSchedule? _gslSchedule;

    public CurrentGslDistanceValueSource(
        ITimeService timeService,
        IGslScheduleService gslScheduleService,
        ISymbol symbolModel,
        IGslScheduleRepository gslScheduleRepository,
        IActiveStateClockService activeStateClockService)
    {
        _timeService = timeService;
        _gslScheduleService = gslScheduleService;
        _symbolModel = symbolModel;
        _gslScheduleRepository = gslScheduleRepository;
        _activeStateClockService = activeStateClockService;

        // The multiplier depends on the server time, so the value is recomputed every second.
        _activeStateClockService.SecondPassed += ActiveStateClockServiceOnSecondPassed;
        _gslScheduleRepository.IsReadyChanged += GslScheduleRepositoryOnIsReadyChanged;
        // Handles the case where the repository was already ready before the subscription above;
        // otherwise the schedule would only be fetched after the next readiness change.
        RequestScheduleIfNeeded();
    }

    public override void Dispose()
    {
        _activeStateClockService.SecondPassed -= ActiveStateClockServiceOnSecondPassed;
        _gslScheduleRepository.IsReadyChanged -= GslScheduleRepositoryOnIsReadyChanged;
        base.Dispose();
    }

    void ActiveStateClockServiceOnSecondPassed()
    {
        Invalidate();
    }

    void GslScheduleRepositoryOnIsReadyChanged()
    {
        RequestScheduleIfNeeded();

        // When readiness is lost, RequestScheduleIfNeeded fetches nothing. Invalidating here is
        // what makes CalculateValue return null instead of the distance based on the previously
        // stored schedule.
        if (!_gslScheduleRepository.IsReady) Invalidate();
    }

    void RequestScheduleIfNeeded()
    {
        if (!_gslScheduleRepository.IsReady) return;
        // Only the success path sets the schedule; until a fetch succeeds, _gslSchedule keeps its
        // earlier value.
        _gslScheduleRepository.GetScheduleById(_symbolModel.GuaranteedStopLossScheduleId)
                              .OnSuccess(OnScheduleReceived);
    }

    void OnScheduleReceived(GetScheduleResult obj)
    {
        _gslSchedule = obj.Result;
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        // Any missing input gives null rather than a partial value; the server time is only read
        // once the time service reports ready.
        if (!_gslScheduleRepository.IsReady || _gslSchedule is null || !_timeService.IsReady) return null;

        var multiplier = _gslScheduleService.GetMultiplier(
                             _gslSchedule,
                             _timeService.GetServerNowInTimeZone(TimeZoneInfo.Utc).NotNull().DateTime);

        // For example, a minimum distance of 20 with a multiplier of 1.5 gives 30.
        return _symbolModel.MinGuaranteedStopLossDistance * multiplier;
    }
}

/// <summary>
/// Follows the symbol context rather than a fixed symbol, rebuilding its inner distance source
/// through the injected factory.
/// </summary>
public class CurrentGslDistanceValueSourceWrapper : ValueSource<decimal?>, ICurrentGslDistanceValueSourceWrapper
{
    private readonly Func<ISymbol, ICurrentGslDistanceValueSource> _gslDistanceScheduleMultiplierValueSourceFactory;
    private readonly ISymbolContext _symbolContext;
    private ICurrentGslDistanceValueSource _currentGslDistanceValueSource;

    public CurrentGslDistanceValueSourceWrapper(
        ISymbolContext symbolContext,
        Func<ISymbol, ICurrentGslDistanceValueSource> gslDistanceScheduleMultiplierValueSourceFactory)
        : base(ThreadKind.Main)
    {
        _symbolContext = symbolContext;
        _gslDistanceScheduleMultiplierValueSourceFactory = gslDistanceScheduleMultiplierValueSourceFactory;

        _currentGslDistanceValueSource = _gslDistanceScheduleMultiplierValueSourceFactory.Invoke(SymbolModel);
        _currentGslDistanceValueSource.Invalidated += OnCurrentGslDistanceInvalidated;
        _symbolContext.ValueChanged += OnSymbolChanged;
    }

    ISymbol SymbolModel => _symbolContext.Value;

    void OnCurrentGslDistanceInvalidated()
    {
        Invalidate();
    }

    void OnSymbolChanged()
    {
        // Unsubscribing before disposal keeps the old source from invalidating this wrapper after
        // it is replaced. The new source is then built for the new symbol, and Invalidate makes
        // the next read use it.
        _currentGslDistanceValueSource.Invalidated -= OnCurrentGslDistanceInvalidated;
        _currentGslDistanceValueSource.Dispose();
        _currentGslDistanceValueSource = _gslDistanceScheduleMultiplierValueSourceFactory.Invoke(SymbolModel);
        _currentGslDistanceValueSource.Invalidated += OnCurrentGslDistanceInvalidated;
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        // Reads the current inner source each time, so the wrapper adds no calculation of its own.
        return _currentGslDistanceValueSource.Value;
    }

    public void Dispose()
    {
        _currentGslDistanceValueSource.Invalidated -= OnCurrentGslDistanceInvalidated;
        _symbolContext.ValueChanged -= OnSymbolChanged;
        _currentGslDistanceValueSource.Dispose();
    }
}
