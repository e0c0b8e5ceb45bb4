/*
 * Spark chart counterpart of MainThreadChartDataSource, with the same token lifecycle, version
 * check and event-driven updates, but feeding a spark chart data manager through the spark chart
 * commands. It subscribes to four token events and does not observe ErrorHandled. It passes on no
 * loading or error state; instead it raises Reloaded each time the whole history has been copied
 * into the data manager. Dispose also clears the token reference.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Extensions;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.Chart
{
    public sealed class MainThreadChartDataSourceForSparkChart : IMainThreadChartDataSourceForSparkChart
    {
        private readonly IChartSourceRepository _chartSourceRepository;
        private readonly IDataManagerChartSourceCommandFactory _dataManagerChartSourceCommandFactory;
        private IChartSourceToken? _chartSourceToken;
        /// <summary>
        /// Each Load and Dispose increments this value, so a token created by an older Load is
        /// disposed once its await completes.
        /// </summary>
        private int _loadVersion;

        public MainThreadChartDataSourceForSparkChart(IMainThreadDataManagerForSparkChart dataManager,
              IChartSourceRepository chartSourceRepository, IDataManagerChartSourceCommandFactory dataManagerChartSourceCommandFactory)
        {
            _chartSourceRepository = chartSourceRepository;
            _dataManagerChartSourceCommandFactory = dataManagerChartSourceCommandFactory;
            DataManager = dataManager;
        }

        public async Task Load(string symbolName, ChartFramePeriod chartFramePeriod)
        {
            if (_chartSourceToken != null)
            {
                // A matching symbol (ignoring case) and period leave the token and the chart data
                // untouched, so Reloaded is not raised.
                if (_chartSourceToken.SymbolName.Equals(symbolName, StringComparison.OrdinalIgnoreCase) &&
                      _chartSourceToken.FramePeriod == chartFramePeriod)
                {
                    return;
                }

                DisposeToken(_chartSourceToken);
                _chartSourceToken = null;
            }

            // Example: two quick Loads set the version to 1 and then 2; the first token to finish
            // compares 1 with 2 and is disposed.
            var loadVersion = ++_loadVersion;
            var chartSourceToken = await CreateToken(symbolName, chartFramePeriod);
            if (loadVersion != _loadVersion)
            {
                DisposeToken(chartSourceToken);
                return;
            }

            _chartSourceToken = chartSourceToken;

            // Must be cleared first, because ReloadAllDataIntoDataManager throws on leftover
            // records or loaded history.
            DataManager.ClearData();
            DataManager.ChartFramePeriod = chartFramePeriod;

            // A token still busy with its first load is copied later, from
            // OnChartSourceTokenInitialLoaded.
            if (_chartSourceToken.IsInitialLoaded || !_chartSourceToken.IsLoading)
            {
                ReloadAllDataIntoDataManager();
            }
        }

        public IMainThreadDataManagerForSparkChart DataManager { get; }

        public event Action? Reloaded;

        /// <summary>
        /// Requires an empty data manager; it copies all Count trend bars, then raises both history
        /// loaded and Reloaded.
        /// </summary>
        private void ReloadAllDataIntoDataManager()
        {
            if (_chartSourceToken == null)
            {
                throw new InvalidOperationException();
            }

            if (DataManager.RecordCount > 0 || DataManager.IsHistoryLoaded)
                throw new InvalidOperationException("DataManager should be prepared before reload.");

            // The spark chart history command takes only open times and close prices, and it
            // throws for tick sources.
            _chartSourceToken.InvokeCommand(_dataManagerChartSourceCommandFactory.CreateHistoryCommandForSparkChart(DataManager, _chartSourceToken.Count));

            DataManager.RaiseHistoryLoaded();

            Reloaded.Raise();
        }

        private void OnChartSourceTokenInitialLoaded()
        {
            DataManager.ClearData();

            ReloadAllDataIntoDataManager();
        }

        /// <summary>
        /// isNewBar is not used; only the last liveDataCount bars are appended.
        /// </summary>
        private void OnChartSourceTokenLiveDataUpdated(int liveDataCount, bool isNewBar)
        {
            if (_chartSourceToken == null)
            {
                throw new InvalidOperationException();
            }

            _chartSourceToken.InvokeCommand(_dataManagerChartSourceCommandFactory.CreateLiveCommandForSparkChart(DataManager, liveDataCount));
        }

        private void OnChartSourceTokenHistoryLoaded(int historyDataCount)
        {
            if (_chartSourceToken == null)
            {
                throw new InvalidOperationException();
            }

            _chartSourceToken.InvokeCommand(_dataManagerChartSourceCommandFactory.CreateHistoryCommandForSparkChart(DataManager, historyDataCount));
        }

        private void OnChartSourceTokenIsLoadingChanged()
        {
            if (_chartSourceToken == null)
            {
                throw new InvalidOperationException();
            }

            // Data from before the initial load is discarded; InitialLoaded refills the data
            // manager later.
            if (_chartSourceToken.IsLoading && !_chartSourceToken.IsInitialLoaded)
            {
                DataManager.ClearData();
            }
        }

        private async Task<IChartSourceToken> CreateToken(string symbolName, ChartFramePeriod framePeriod)
        {
            var chartSourceToken = await _chartSourceRepository.CreateToken(symbolName, framePeriod);

            // Only these four handlers are attached, and DisposeToken detaches the same four.
            chartSourceToken.IsLoadingChanged += OnChartSourceTokenIsLoadingChanged;
            chartSourceToken.InitialLoaded += OnChartSourceTokenInitialLoaded;
            chartSourceToken.HistoryLoaded += OnChartSourceTokenHistoryLoaded;
            chartSourceToken.LiveDataUpdated += OnChartSourceTokenLiveDataUpdated;

            return chartSourceToken;
        }

        private void DisposeToken(IChartSourceToken chartSourceToken)
        {
            chartSourceToken.IsLoadingChanged -= OnChartSourceTokenIsLoadingChanged;
            chartSourceToken.InitialLoaded -= OnChartSourceTokenInitialLoaded;
            chartSourceToken.HistoryLoaded -= OnChartSourceTokenHistoryLoaded;
            chartSourceToken.LiveDataUpdated -= OnChartSourceTokenLiveDataUpdated;

            chartSourceToken.Dispose();
        }

        /// <summary>
        /// Incrementing the version also cancels a Load that is still awaiting, and clearing the
        /// reference lets a later Load start from scratch.
        /// </summary>
        public void Dispose()
        {
            _loadVersion++;

            if (_chartSourceToken == null)
            {
                return;
            }

            DisposeToken(_chartSourceToken);
            _chartSourceToken = null;
        }
    }
}
