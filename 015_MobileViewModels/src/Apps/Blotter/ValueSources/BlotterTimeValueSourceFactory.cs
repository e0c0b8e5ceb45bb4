/*
 * Builds one BlotterTimeValueSource per blotter item, passing it that item together with the four
 * services injected into this factory and shared across all sources it creates. Each call returns
 * a new source that creates its own enabled one-minute timer and registers itself as a listener on
 * the time and culture services. Because of this, the caller owns each result and must dispose it
 * to stop the timer and remove those listeners.
 */
using Core.Container;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.Blotter.ValueSources
{
    [Export(typeof(IBlotterTimeValueSourceFactory))]
    public class BlotterTimeValueSourceFactory : IBlotterTimeValueSourceFactory
    {
        private readonly IActiveStateMainThreadTimerFactory _activeStateMainThreadTimerFactory;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IShortMonthFormatService _shortMonthFormatService;
        private readonly IUserTimeService _timeService;

        public BlotterTimeValueSourceFactory(IUserTimeService timeService,
                                             IShortMonthFormatService shortMonthFormatService,
                                             IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
                                             ICurrentCultureService currentCultureService)
        {
            _timeService = timeService;
            _shortMonthFormatService = shortMonthFormatService;
            _activeStateMainThreadTimerFactory = activeStateMainThreadTimerFactory;
            _currentCultureService = currentCultureService;
        }

        public IValueSourcePerDependency<string> Create(IBlotterItem item)
        {
            // The services are passed in the order the BlotterTimeValueSource constructor expects
            // them.
            return new BlotterTimeValueSource(item, _timeService, _shortMonthFormatService, _activeStateMainThreadTimerFactory, _currentCultureService);
        }
    }
}
