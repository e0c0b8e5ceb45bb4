/*
 * Serves per-day trade statistics for one symbol by merging a file cache of every symbol's daily
 * records with newer records fetched from the server. GetStatisticAsync loads the cache, asks the
 * server only from the last cached date onward, combines the two, writes the combined set back,
 * and only then filters by symbol and translates to domain objects. Server requests go through a
 * time-limited communicator that waits MinimumIntervalBetweenReqInSeconds and batches calls. The
 * _isCacheActual flag lets a repeat call skip the server; the Ready event, newly added deals and a
 * failed save clear it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Exceptions;
using Core.Tools.Time;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Time;
using Mobile.Domain.Trading.Deals;
using Mobile.Infrastructure.Server.Repositories.Caching;

namespace Mobile.Infrastructure.Server.Statistic
{
    [Export(typeof(ISymbolDayStatisticRepository))]
    public class SymbolDayStatisticRepository : ReadyStatusWrapper, ISymbolDayStatisticRepository
    {
        /// <summary>
        /// Passed to the time-limited communicator: each request restarts a one-second wait before
        /// anything is sent.
        /// </summary>
        private const int MinimumIntervalBetweenReqInSeconds = 1;
        private readonly IFileCacheServiceFactory<ProtoCalculateTradeStatistics> _cacheServiceFactory;
        private readonly ILightDealRepository _lightDealRepository;
        private readonly ISymbolDayStatisticTranslator _symbolDayStatisticTranslator;
        private readonly ITimeLimitedServerCommunicator _timeLimitedServerCommunicator;
        private readonly ITradeStatisticCacheFolderPathService _tradeStatisticCacheFolderPathService;

        /// <summary>
        /// Set once a combined set is handed to the cache save. While true, the server step returns
        /// an empty array and the cache alone answers.
        /// </summary>
        private bool _isCacheActual;

        public SymbolDayStatisticRepository(IServerCommunicator serverCommunicator, ILightDealRepository lightDealRepository, ITimeLimitedServerCommunicatorFactory timeLimitedServerCommunicatorFactory, ITradeStatisticCacheFolderPathService tradeStatisticCacheFolderPathService, 
            IFileCacheServiceFactory<ProtoCalculateTradeStatistics> cacheServiceFactory, ISymbolDayStatisticTranslator symbolDayStatisticTranslator) : base(serverCommunicator)
        {
            _lightDealRepository = lightDealRepository;
            _tradeStatisticCacheFolderPathService = tradeStatisticCacheFolderPathService;
            _cacheServiceFactory = cacheServiceFactory;
            _symbolDayStatisticTranslator = symbolDayStatisticTranslator;

            // Each repository creates its own communicator, so its queue and timer are not shared.
            _timeLimitedServerCommunicator = timeLimitedServerCommunicatorFactory.Create(serverCommunicator, MinimumIntervalBetweenReqInSeconds);

            // These handlers make connection readiness and new deals force the next call back to
            // the server; Dispose removes both.
            Ready += ResetCacheStatus;
            _lightDealRepository.Items.ItemsAdded += OnDealsAdded;
        }

        public async Task<ISymbolDayStatistic[]> GetStatisticAsync(IPeriod period, long symbolId, IPublicCancellationToken cancellationToken)
        {
            var cacheFilePath = _tradeStatisticCacheFolderPathService.GetStatisticCacheFolder();
            var cacheService = _cacheServiceFactory.Create(cacheFilePath);
            var allSymbolsStatisticsFromCache = await LoadAllSymbolsStatisticsFromCache(cacheService);

            // The last cache record, not the largest date, sets the start. If the cache is empty,
            // the period's own start is used. Days are refetched from that date, because
            // CombineStatistics drops cached records at or after the server's earliest date.
            var fromTimestamp = allSymbolsStatisticsFromCache.LastOrDefault()?.Date ?? period.FromTimestamp;
            // The end is the start of the period's last day, as milliseconds from 1970.
            var toTimestamp = period.ToDate.Date.GetTotalMillisecondsFrom1970();
            var allSymbolsStatisticsFromServer = await GetAllSymbolsStatisticFromServer(fromTimestamp, toTimestamp, cancellationToken);

            // A failed server call returns null and leaves the cache file untouched.
            if (allSymbolsStatisticsFromServer == null)
                return null;

            var allSymbolsStatistics = CombineStatistics(allSymbolsStatisticsFromCache, allSymbolsStatisticsFromServer);

            // SaveToCache is not awaited, so the method continues while the write is still
            // running.
            SaveToCache(cacheService, allSymbolsStatistics, cancellationToken);

            // Filtering happens after the save, so the cache keeps records for all symbols.
            var symbolStatistics = allSymbolsStatistics.Where(record => record.SymbolId == symbolId).ToArray();
            return _symbolDayStatisticTranslator.ToDomain(symbolStatistics).ToArray();
        }

        private static async Task<ProtoCalculateTradeStatistics[]> LoadAllSymbolsStatisticsFromCache(IFileCacheService<ProtoCalculateTradeStatistics> fileCacheService)
        {
            var allSymbolsStatisticsFromCache = await fileCacheService.LoadAsync();
            LogStatistics("cache", allSymbolsStatisticsFromCache);

            return allSymbolsStatisticsFromCache;
        }

        private async Task<ProtoCalculateTradeStatistics[]> GetAllSymbolsStatisticFromServer(long fromTimestamp, long toTimestamp, IPublicCancellationToken cancellationToken)
        {
            // Returning an empty array rather than null makes CombineStatistics keep the whole
            // cache unchanged.
            if (_isCacheActual)
            {
                _logger.Info("Use statistics only from cache");
                return new ProtoCalculateTradeStatistics[0];
            }

            var statisticsReq = new ProtoCalculateTradeStatisticsReq
            {
                FromDate = fromTimestamp,
                ToDate = toTimestamp
            };
            var resultPromise =  await _timeLimitedServerCommunicator.SendRequest(statisticsReq, cancellationToken);

            // A failed or fully cancelled batch gives Succeed false; GetStatisticAsync turns this
            // into null.
            if (!resultPromise.Succeed)
                return null;

            var allSymbolsStatisticsFromServer = resultPromise.StatisticsRes.Statistic;
            LogStatistics("server", allSymbolsStatisticsFromServer);

            AddBlankStatisticsIfNeeded(allSymbolsStatisticsFromServer, toTimestamp);
            return allSymbolsStatisticsFromServer.ToArray();
        }

        /// <summary>
        /// If the server returns no records, or its latest Date is before toTimestamp, a record
        /// with SymbolId 0 and Date toTimestamp is appended. Example: records up to day 5 with
        /// toTimestamp at day 7 add a day-7 record. It then becomes the last cached record, so the
        /// next call starts from day 7.
        /// </summary>
        private static void AddBlankStatisticsIfNeeded(System.Collections.Generic.List<ProtoCalculateTradeStatistics> statisticsFromServer, long toTimestamp)
        {
            //last days without deals, need to check cache actual
            var blankStatistics = 
                !statisticsFromServer.Any() || statisticsFromServer.Max(record => record.Date) < toTimestamp ? 
                    new ProtoCalculateTradeStatistics
                    {
                        SymbolId = 0,
                        Date = toTimestamp
                    } : null;
            
            if (blankStatistics != null)
                statisticsFromServer.Add(blankStatistics);
        }

        /// <summary>
        /// Keeps cached records strictly earlier than the server's earliest Date, then appends all
        /// server records. Example: cache dates 1,2,3 and server dates 3,4 give 1,2,3(server),4. An
        /// empty server array keeps the whole cache. Order is cache first, then server, which the
        /// LastOrDefault in GetStatisticAsync relies on.
        /// </summary>
        private static ProtoCalculateTradeStatistics[] CombineStatistics(ProtoCalculateTradeStatistics[] statisticsFromCache, ProtoCalculateTradeStatistics[] statisticsFromServer)
        {
            var minTimestampFromServer = statisticsFromServer.Any()
                ? statisticsFromServer.Min(record => record.Date)
                : (long?) null;
            
            var statisticsFromCacheUntilServerStart = minTimestampFromServer != null ? 
                statisticsFromCache.Where(record => record.Date < minTimestampFromServer) : statisticsFromCache;

            return statisticsFromCacheUntilServerStart.Concat(statisticsFromServer).ToArray();
        }

        /// <summary>
        /// Runs as async void, so its exceptions are caught here and never reach GetStatisticAsync.
        /// </summary>
        private async void SaveToCache(IFileCacheService<ProtoCalculateTradeStatistics> fileCacheService, ProtoCalculateTradeStatistics[] allSymbolsStatistics, IPublicCancellationToken publicCancellationToken)
        {
            try
            {
                // Marked before the write ends, so a deal added meanwhile still resets it.
                _isCacheActual = true;
                await fileCacheService.SaveAsync(allSymbolsStatistics, publicCancellationToken.SystemThreadingToken);
            }
            catch (Exception ex)
            {
                // A failed write means the file may not match memory, so the next call goes back
                // to the server. A likely full disk is logged as a warning, anything else as an
                // error.
                ResetCacheStatus();
                if (ex is ProbablyDiskFullIOException)
                    _logger.Warn(ex);
                else
                    _logger.Error(ex);
            }
        }

        /// <summary>
        /// Any new closed deal can change today's figures, so the cached set is no longer treated
        /// as current.
        /// </summary>
        private void OnDealsAdded(System.Collections.Generic.IReadOnlyCollection<IClosingLightDeal> newItems)
        {
            ResetCacheStatus();
        }

        private void ResetCacheStatus() => _isCacheActual = false;

        private static void LogStatistics(string source, System.Collections.Generic.IEnumerable<ProtoCalculateTradeStatistics> statistics)
        {
            _logger.Info($"Statistics from {source}: {statistics.Count()}");
        }

        /// <summary>
        /// Unsubscribes both handlers before the base disposal, so deal events no longer reach this
        /// instance.
        /// </summary>
        public override void Dispose()
        {
            _lightDealRepository.Items.ItemsAdded -= OnDealsAdded;
            Ready -= ResetCacheStatus;

            base.Dispose();
        }

        #region Static fields

        /// <summary>
        /// Static, so it can be used by the static LogStatistics and shared by all instances.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SymbolDayStatisticRepository));

        #endregion
    }
}
