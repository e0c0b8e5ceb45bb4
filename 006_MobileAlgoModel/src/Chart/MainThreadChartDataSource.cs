/*
 * Connects one chart source token from the repository to a main-thread data manager, for one
 * symbol and frame period at a time. Load keeps the current token when the symbol (ignoring case)
 * and the period match. Otherwise it disposes the token, creates and subscribes a new one, and
 * copies its whole history into the cleared data manager once the token is ready. After that, the
 * token's events drive the data manager: initial load rebuilds everything, history and live events
 * run factory commands through the token, and loading and error changes are passed on as this
 * class's events.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.Chart
{
    public sealed class MainThreadChartDataSource : IMainThreadChartDataSource
    {
        private readonly IDataManagerChartSourceCommandFactory _chartSourceCommandFactory;
        private readonly IChartSourceRepository _chartSourceRepository;
        /// <summary>
        /// Current token; it is null before the first Load finishes and while a replacement is
        /// being created.
        /// </summary>
        private IChartSourceToken? _chartSourceToken;
        /// <summary>
        /// Each Load and Dispose increments this value. A Load whose captured value no longer
        /// matches after its await drops the token it created.
        /// </summary>
        private int _loadVersion;

        public MainThreadChartDataSource(IMainThreadDataManager dataManager,
              IChartSourceRepository chartSourceRepository, IDataManagerChartSourceCommandFactory chartSourceCommandFactory)
        {
            _chartSourceRepository = chartSourceRepository;
            _chartSourceCommandFactory = chartSourceCommandFactory;
            DataManager = dataManager;
        }

        public async Task Load(string symbolName, ChartFramePeriod chartFramePeriod)
        {
            using (SystemTrace.Measure())
            {
                if (_chartSourceToken != null)
                {
                    // Same symbol ignoring case and same period: the token and the data manager
                    // contents stay as they are, and IsLoadingChanged is not raised.
                    if (_chartSourceToken.SymbolName.Equals(symbolName, StringComparison.OrdinalIgnoreCase) &&
                          _chartSourceToken.FramePeriod == chartFramePeriod)
                    {
                        return;
                    }

                    // The old token is unsubscribed and disposed before the await, so its events
                    // can no longer reach the data manager while the new token is being created.
                    DisposeToken(_chartSourceToken);
                    _chartSourceToken = null;
                }

                // Example: Load A sets the version to 1 and awaits, then Load B sets it to 2; when
                // A's token arrives, 1 != 2, so only B's token is kept. Dispose during the await
                // has the same effect.
                var loadVersion = ++_loadVersion;
                var chartSourceToken = await CreateToken(symbolName, chartFramePeriod);

                // A newer Load started while this token was being created; this token is dropped.
                if (loadVersion != _loadVersion)
                {
                    DisposeToken(chartSourceToken);
                    return;
                }

                _chartSourceToken = chartSourceToken;

                // The data manager must be empty here, because ReloadAllDataIntoDataManager throws
                // if records or loaded history remain.
                DataManager.ClearData();
                DataManager.ChartFramePeriod = chartFramePeriod;

                // If the token is still busy with its first load, copying waits for InitialLoaded;
                // otherwise the data the token already holds is copied now.
                if (_chartSourceToken.IsInitialLoaded || !_chartSourceToken.IsLoading)
                {
                    ReloadAllDataIntoDataManager();
                }

                // Raised after the switch so that listeners read IsLoading and Error from the new
                // token.
                IsLoadingChanged.Raise();
            }
        }

        public void LoadHistoryAsync()
        {
            using (SystemTrace.Measure())
            {
                // More history is requested only after the data manager reports that its history
                // is loaded, never before the first full copy.
                if (!DataManager.IsHistoryLoaded)
                    return;

                _chartSourceToken?.LoadHistoryAsync();
            }
        }

        public IMainThreadDataManager DataManager { get; }

        /// <summary>
        /// False when no token exists yet.
        /// </summary>
        public bool IsLoading => (_chartSourceToken?.IsLoading) ?? false;

        public bool HasMoreHistory => (_chartSourceToken?.HasMoreHistory) ?? false;

        public ChartSourceErrorType? Error => _chartSourceToken?.Error;

        public event Action? IsLoadingChanged;

        public event Action? ErrorHandled;

        /// <summary>
        /// Copies the token's first Count items into the data manager as history, then signals that
        /// history is loaded; the data manager must be empty on entry.
        /// </summary>
        private void ReloadAllDataIntoDataManager()
        {
            using (SystemTrace.Measure())
            {
                if (_chartSourceToken == null)
                {
                    throw new InvalidOperationException();
                }

                if (DataManager.RecordCount > 0 || DataManager.IsHistoryLoaded)
                {
                    throw new InvalidOperationException("DataManager should be prepared before reload.");
                }

                // The token runs the command against its source data. The count makes the command
                // take items 0 to Count-1, which is the whole current source.
                _chartSourceToken.InvokeCommand(_chartSourceCommandFactory.CreateHistoryCommand(DataManager, _chartSourceToken.Count));

                DataManager.RaiseHistoryLoaded();
            }
        }

        /// <summary>
        /// The token finished its first load, so the data manager is emptied and refilled from
        /// scratch.
        /// </summary>
        private void OnChartSourceTokenInitialLoaded()
        {
            DataManager.ClearData();

            ReloadAllDataIntoDataManager();
        }

        /// <summary>
        /// isNewBar is not used; the live command appends only the last liveDataCount items of the
        /// source.
        /// </summary>
        private void OnChartSourceTokenLiveDataUpdated(int liveDataCount, bool isNewBar)
        {
            using (SystemTrace.Measure())
            {
                if (_chartSourceToken == null)
                {
                    throw new InvalidOperationException();
                }

                _chartSourceToken.InvokeCommand(_chartSourceCommandFactory.CreateLiveCommand(DataManager, liveDataCount));
            }
        }

        /// <summary>
        /// Inserts the first historyDataCount source items as historical data, for example after
        /// LoadHistoryAsync fetched older bars.
        /// </summary>
        private void OnChartSourceTokenHistoryLoaded(int historyDataCount)
        {
            using (SystemTrace.Measure())
            {
                if (_chartSourceToken == null)
                {
                    throw new InvalidOperationException();
                }

                _chartSourceToken.InvokeCommand(_chartSourceCommandFactory.CreateHistoryCommand(DataManager, historyDataCount));
            }
        }

        private void OnChartSourceTokenIsLoadingChanged()
        {
            using (SystemTrace.Measure())
            {
                if (_chartSourceToken == null)
                {
                    throw new InvalidOperationException();
                }

                // A token that is loading before its initial load has finished has no usable data,
                // so the data manager is emptied; InitialLoaded refills it later.
                if (_chartSourceToken.IsLoading && !_chartSourceToken.IsInitialLoaded)
                {
                    DataManager.ClearData();
                }

                IsLoadingChanged.Raise();
            }
        }

        private void OnChartSourceTokenErrorHandled()
        {
            ErrorHandled.Raise();
        }

        /// <summary>
        /// All five handlers are subscribed here, so that DisposeToken can remove exactly the same
        /// set.
        /// </summary>
        private async Task<IChartSourceToken> CreateToken(string symbolName, ChartFramePeriod framePeriod)
        {
            var chartSourceToken = await _chartSourceRepository.CreateToken(symbolName, framePeriod);

            chartSourceToken.ErrorHandled += OnChartSourceTokenErrorHandled;
            chartSourceToken.IsLoadingChanged += OnChartSourceTokenIsLoadingChanged;
            chartSourceToken.InitialLoaded += OnChartSourceTokenInitialLoaded;
            chartSourceToken.HistoryLoaded += OnChartSourceTokenHistoryLoaded;
            chartSourceToken.LiveDataUpdated += OnChartSourceTokenLiveDataUpdated;

            return chartSourceToken;
        }

        private void DisposeToken(IChartSourceToken chartSourceToken)
        {
            chartSourceToken.ErrorHandled -= OnChartSourceTokenErrorHandled;
            chartSourceToken.IsLoadingChanged -= OnChartSourceTokenIsLoadingChanged;
            chartSourceToken.InitialLoaded -= OnChartSourceTokenInitialLoaded;
            chartSourceToken.HistoryLoaded -= OnChartSourceTokenHistoryLoaded;
            chartSourceToken.LiveDataUpdated -= OnChartSourceTokenLiveDataUpdated;

            chartSourceToken.Dispose();
        }

        /// <summary>
        /// Incrementing the version makes a Load that is still awaiting its token dispose that
        /// token when it arrives.
        /// </summary>
        public void Dispose()
        {
            _loadVersion++;

            if (_chartSourceToken == null)
            {
                return;
            }

            DisposeToken(_chartSourceToken);
        }
    }
}
