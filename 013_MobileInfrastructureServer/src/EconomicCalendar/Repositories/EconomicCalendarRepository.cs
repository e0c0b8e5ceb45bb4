/*
 * Answers economic calendar queries for a currency pair by joining the events of its base asset
 * and its quote asset. Each asset is served by its own caching repository, created on first use
 * and kept in a dictionary. Readiness combines the repository factory and the date-filter service
 * through ReadyStatusWrapper. When the ready-state change is raised, every per-asset repository is
 * dropped, so their caches start empty. A date filter is turned into a concrete interval before
 * loading, and a single event is looked up by id within an interval that starts and ends at its
 * date.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.Repositories;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories
{
    [Export(InstanceKind.Singleton, typeof(IEconomicCalendarRepository))]
    public class EconomicCalendarRepository : ReadyStatusWrapper, IEconomicCalendarRepository
    {
        /// <summary>
        /// There is one caching repository per asset name, so pairs that share an asset also share
        /// its cached data.
        /// </summary>
        private readonly Dictionary<string, IAssetEconomicCalendarCachingRepository> _cachingRepositories = new();
        private readonly IAssetEconomicCalendarCachingRepositoryFactory _economicCalendarCachingRepositoryFactory;
        private readonly IDateTimeFilterToIntervalService _dateTimeFilterToIntervalService;
        
        public EconomicCalendarRepository(
            IDateTimeFilterToIntervalService dateTimeFilterToIntervalService,
            IAssetEconomicCalendarCachingRepositoryFactory economicCalendarCachingRepositoryFactory) :
            base(economicCalendarCachingRepositoryFactory, dateTimeFilterToIntervalService)
        {
            _economicCalendarCachingRepositoryFactory = economicCalendarCachingRepositoryFactory;
            _dateTimeFilterToIntervalService = dateTimeFilterToIntervalService;
        }

        public async Task<LoadingEconomicCalendarResult> GetAsync(string baseAssetName, string quoteAssetName, DateTimeInterval interval,
            bool useCache, IPublicCancellationToken cancellationToken)
        {
            // Both loads are started before either is awaited, so the two assets are fetched at
            // the same time.
            var baseTask = GetRepository(baseAssetName).GetAsync(interval, useCache, cancellationToken);
            var quoteTask = GetRepository(quoteAssetName).GetAsync(interval, useCache, cancellationToken);

            var baseResult = await baseTask;
            var quoteResult = await quoteTask;

            // If either asset fails, the whole query fails; partial results are never returned.
            if (!baseResult.Succeed ||
                !quoteResult.Succeed)
            {
                return LoadingEconomicCalendarResult.CreateFailure();
            }

            // The two assets' events are joined into one array. The earlier of the two expiries is
            // reported, so the combined result goes stale as soon as either part does; for
            // example, 12:10 and 12:30 gives 12:10.
            return LoadingEconomicCalendarResult.CreateSuccess(
                baseResult.Events.ConcatArrays<IEconomicEventInfo>(quoteResult.Events),
                baseResult.ExpirationDateTime.Min(quoteResult.ExpirationDateTime));
        }

        public async Task<LoadingEconomicCalendarResult> GetAsync(string baseAssetName, string quoteAssetName, DateTimeFilter filter,
            bool useCache, IPublicCancellationToken cancellationToken)
        {
            // Only this overload checks readiness. The interval overload and GetByIdAsync go
            // straight to the per-asset repositories, which return a failure when the loader is
            // not ready.
            if (!IsReady)
            {
                return LoadingEconomicCalendarResult.CreateFailure();
            }

            // The filter service turns the filter into the concrete interval to load.
            var dateTimeInterval = _dateTimeFilterToIntervalService.GetInterval(filter);
            return await GetAsync(baseAssetName, quoteAssetName, dateTimeInterval, useCache, cancellationToken);
        }

        public async Task<GetEconomicEventByIdPromiseResult> GetByIdAsync(string asset, string newsInfoId, DateTime date, bool useCache,
            IPublicCancellationToken cancellationToken)
        {
            // The interval starts and ends at the given date, so only events whose time this
            // interval contains are searched.
            var interval = new DateTimeInterval(date, date);
            var result = await GetRepository(asset).GetAsync(interval, useCache, cancellationToken);

            if (!result.Succeed)
            {
                return GetEconomicEventByIdPromiseResult.CreateFailure();
            }

            // An id that is not among the loaded events still gives a success, with a null event.
            var info = result.Events.FirstOrDefault(e => e.Id == newsInfoId);

            return GetEconomicEventByIdPromiseResult.CreateSuccess(info);
        }

        protected override void OnBeforeIsReadyChangedRaised()
        {
            // The repositories are cleared before the change is raised, so handlers reacting to it
            // already see new repositories with empty caches.
            _cachingRepositories.Clear();
            base.OnBeforeIsReadyChangedRaised();
        }

        /// <summary>
        /// GetOrCreateItem builds the repository the first time an asset name is used and returns
        /// the stored one after that.
        /// </summary>
        private IAssetEconomicCalendarCachingRepository GetRepository(string assetName)
        {
            return _cachingRepositories.GetOrCreateItem(assetName, CreateCachingRepository);
        }

        private IAssetEconomicCalendarCachingRepository CreateCachingRepository(string arg)
        {
            // Every asset uses the same cache validity span, taken from EconomicCalendarConstants.
            return _economicCalendarCachingRepositoryFactory.Create(arg, EconomicCalendarConstants.CacheValidityInterval);
        }
    }
}
