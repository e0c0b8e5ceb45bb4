/*
 * Picks the one most important economic-calendar event for a symbol's currency pair near the
 * current server time. The call needs the ready status, which is built from the repository and the
 * time service. It queries events for the base and quote asset calendar names from 15 minutes
 * before server time to 24 hours after. It keeps only the events with the highest volatility and
 * returns the one closest in time to now. It returns null when server time is unknown or no events
 * come back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.Repositories;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Domain.Symbols;
using Mobile.Domain.Time;

using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.News
{
    [Export(typeof(IMainNewsInfoProvider))]
    public class MainNewsInfoProvider : ReadyStatusWrapper, IMainNewsInfoProvider
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainNewsInfoProvider));
        
        private readonly IEconomicCalendarRepository _economicCalendarRepository;
        private readonly ITimeService _timeService;

        public MainNewsInfoProvider(IEconomicCalendarRepository economicCalendarRepository, ITimeService timeService)
            : base(economicCalendarRepository, timeService)
        {
            _economicCalendarRepository = economicCalendarRepository;
            _timeService = timeService;
        }

        public async Task<IEconomicEventInfo> GetAsync(ISymbol symbolModel, IPublicCancellationToken cancellationToken)
        {
            // Not being ready is treated as a caller error and throws, unlike the missing-time and
            // empty-result cases, which return null.
            if (!IsReady)
            {
                throw new InvalidOperationException("MainNewsInfoProvider is not Ready");
            }
            
            DateTime? currentServerTime = _timeService.ServerUtcNow;
            if (currentServerTime == null)
            {
                _logger.Info("ServerUtcNow in TimeService is null");
                return null;
            }
            
            // The window is asymmetric: for example, at server time 12:00 it covers 11:45 through
            // 12:00 the next day.
            DateTime fromDateTime = currentServerTime.Value.AddMinutes(-MobileEconomicCalendarConstants.IntervalInMinutesForNewsInPast);
            DateTime toDateTime = currentServerTime.Value.AddMinutes(MobileEconomicCalendarConstants.IntervalInMinutesForNewsInFuture);
            IEconomicEventInfo[] news = (
                await _economicCalendarRepository.GetAsync(symbolModel.BaseAsset.CalendarAliasOrName,
                    symbolModel.QuoteAsset.CalendarAliasOrName,
                    new DateTimeInterval(fromDateTime, toDateTime), true, cancellationToken)).Events;
            
            if (news == null || news.Length == 0)
            {
                _logger.Info("NewsLoader returns empty news collection");
                return null;
            }

            // Max is safe here because the empty case was handled above.
            int maxVolatility = news.Max(n => n.Volatility);
            // Distance is the absolute tick gap, so past and future events compete equally. At
            // 12:00, events A (volatility 3, 11:50), B (volatility 3, 14:00) and C (volatility 2,
            // 12:01) give A, since C is filtered out and A is 10 minutes away against 2 hours.
            // OrderBy is stable, so on equal distance the earlier array element wins.
            IEconomicEventInfo resultNew = news.Where(n => n.Volatility == maxVolatility).OrderBy(n => Math.Abs((currentServerTime.Value - n.UtcDateTime).Ticks)).FirstOrDefault();
            
            _logger.Info("Main news info is: " + resultNew?.Name);
            return resultNew;
        }
    }
}
