/*
 * Hosts one indicator instance on a chart source and recalculates it bar by bar, resuming where
 * the previous run stopped. The constructor builds the indicator through the activator and binds
 * its Output series. It then subscribes to three change sources: the chart source's DataChanged,
 * Changed on any incoming indicator series passed as parameters, and symbol quote updates. Those
 * handlers only lower _dataChangedStartIndex. Calculate recomputes from the lower of that index
 * and _calculatedCount up to the current bar count, then raises the index to that count. Dispose
 * drops all three subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.SymbolsApi.Small;
using Mobile.Indicators;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Internals;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.AlgoModel.Indicator
{
    public class SmallIndicatorWrapper : ISmallIndicatorWrapper
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SmallIndicatorWrapper));

        private readonly AlgoContext _algoContext;
        /// <summary>
        /// Parameter values that are outputs of other indicators; a change in one forces
        /// recalculation from the changed bar.
        /// </summary>
        private readonly ISmallIndicatorSeriesBase[] _incomingIndicatorSeries;

        /// <summary>
        /// Bar count covered by the last run, read from ChartSource.Count before the loop started.
        /// </summary>
        private int _calculatedCount;
        /// <summary>
        /// Lowest bar index known to need recalculation; the handlers only lower it and Calculate
        /// only raises it.
        /// </summary>
        private int _dataChangedStartIndex;
        /// <summary>
        /// Set while CalculateInternal runs, so a Calculate reached during that time returns at
        /// once.
        /// </summary>
        private bool _isCalculating;

        public SmallIndicatorWrapper(ISmallChartSource chartSource,
                                     Type clrIndicatorType,
                                     Dictionary<string, object?> parameterValues,
                                     AlgoContext algoContext,
                                     IAlgoActivator algoActivator,
                                     bool isRootIndicator)
        {
            _algoContext = algoContext;
            // Must be assigned before CreateIndicatorInternal, because that method reads the
            // source's symbol name and timeframe.
            ChartSource = chartSource;
            Indicator = CreateIndicatorInternal(clrIndicatorType, parameterValues, _algoContext, algoActivator, isRootIndicator);

            _incomingIndicatorSeries = parameterValues.Values
                                                      .OfType<ISmallIndicatorSeriesBase>()
                                                      .ToArray();
            _dataChangedStartIndex = 0;
            _calculatedCount = 0;
            _isCalculating = false;

            ChartSource.DataChanged += UpdateChangedStartIndex;
            foreach (var series in _incomingIndicatorSeries)
            {
                series.Changed += OnChartSourceDataChanged;
            }

            // Quote updates mark the last bar as changed, so the still-forming bar is recomputed
            // on the next Calculate.
            _algoContext.SymbolsObserver.QuotesUpdated += OnSymbolsObserverQuotesUpdated;
        }

        public ISmallChartSource ChartSource { get; }
        public Mobile.Indicators.Interfaces.Indicator Indicator { get; }

        public void Initialize()
        {
            Indicator.InitializeInternal();
        }

        public void Calculate()
        {
            if (_isCalculating)
            {
                return;
            }

            // Example: after a run over 100 bars both values are 100. A quote update lowers the
            // changed index to 99 (Count - 1), so the next run recomputes only bar 99. A new bar
            // with no change gives a start of 100, so only bar 100 is computed.
            var startIndex = Math.Min(_dataChangedStartIndex, _calculatedCount);

            // Only logged; the run still goes ahead.
            if (startIndex < 0)
            {
                _logger.Info($"Negative starting index, data changed start index {_dataChangedStartIndex}, calculated count {_calculatedCount}");
                _logger.Error("Start index is negative");
            }

            _calculatedCount = CalculateInternal(startIndex);

            if (_calculatedCount < 0)
            {
                _logger.Error("Calculated count became negative");
            }

            // Если данные за последний бар не менялись, обновляем инфо, чтобы далее данные пересчитывались начиная с этого бара
            // после появления новых данных
            if (_dataChangedStartIndex < _calculatedCount)
            {
                _dataChangedStartIndex = _calculatedCount;
            }
        }

        private int CalculateInternal(int startIndex)
        {
            var barsCount = ChartSource.Count;

            _isCalculating = true;

            if (barsCount < 0)
            {
                _logger.Info($"Chart source count {barsCount}");
                _logger.Error("Negative start index");
            }

            try
            {
                // LimitCount(i + 1) makes the source appear to hold exactly i + 1 bars while bar i
                // is calculated, so the indicator sees no later bars.
                for (var i = startIndex; i < barsCount; i++)
                {
                    ChartSource.LimitCount(i + 1);
                    Indicator.CalculateInternal(i);
                }

                // Returns the count captured before the loop, so bars added during the run are
                // left for the next Calculate.
                return barsCount;
            }
            finally
            {
                // The state could be changed inside calculation, so we need to reset the initial one.
                ChartSource.ResetLimitCount(barsCount);
                _isCalculating = false;
            }
        }

        private void OnSymbolsObserverQuotesUpdated(string _)
        {
            // With an empty chart source this passes -1, which UpdateChangedStartIndex ignores.
            UpdateChangedStartIndex(ChartSource.Count - 1);
        }

        private void OnChartSourceDataChanged(ISmallIndicatorSeriesBase _, int changeStartIndex)
        {
            UpdateChangedStartIndex(changeStartIndex);
        }

        private void UpdateChangedStartIndex(int changeStartIndex)
        {
            if (changeStartIndex < 0)
            {
                return;
            }

            // Only lowers the index. Changes reported at 75 and then at 40 leave 40, and repeated
            // or later indices don't move it.
            if (changeStartIndex < _dataChangedStartIndex)
            {
                _dataChangedStartIndex = changeStartIndex;
            }
        }

        private Mobile.Indicators.Interfaces.Indicator CreateIndicatorInternal(Type clrIndicatorType,
                                                                               Dictionary<string, object?> parameterValues,
                                                                               AlgoContext algoContext,
                                                                               IAlgoActivator algoActivator,
                                                                               bool isRootIndicator)
        {
            var indicator = algoActivator.CreateIndicator(clrIndicatorType, parameterValues);

            // The accessor is bound to this wrapper's chart source, so nested indicators created
            // by this indicator default to the same source.
            indicator.SymbolName = ChartSource.SymbolName;
            indicator.TimeFrame = ChartSource.TimeFrame;
            indicator.Indicators = new SmallIndicatorAccessor(ChartSource, algoContext);
            indicator.SymbolsProvider = algoContext.SymbolsProvider;
            indicator.MarketDataProvider = algoContext.MarketDataProvider;

            // Outputs are bound before the instance is returned, so Initialize and Calculate find
            // them already set.
            InitializeOutgoingIndicatorSeries(indicator, clrIndicatorType, algoContext, algoActivator, isRootIndicator);

            return indicator;
        }

        private void InitializeOutgoingIndicatorSeries(Mobile.Indicators.Interfaces.Indicator indicator,
                                                       Type clrIndicatorType,
                                                       AlgoContext algoContext,
                                                       IAlgoActivator algoActivator,
                                                       bool isRootIndicator)
        {
            foreach (var propertyInfo in clrIndicatorType.GetRuntimeProperties())
            {
                // Only DataSeries properties that carry OutputAttribute get a series; all other
                // properties are left untouched.
                if (propertyInfo?.PropertyType != typeof(DataSeries))
                {
                    continue;
                }

                var attribute = propertyInfo.GetCustomAttributes(typeof(OutputAttribute), false).SingleOrDefault() as OutputAttribute;
                if (attribute == null)
                {
                    continue;
                }

                // Root indicators get a series created under the attribute's Name, nested ones get
                // an internal series; both are tied to this wrapper.
                var outgoingSeries = isRootIndicator
                                         ? algoContext.MarketDataProvider.CreateOutgoingIndicatorSeries(attribute.Name, this)
                                         : algoContext.MarketDataProvider.CreateInternalOutgoingIndicatorSeries(this);

                algoActivator.SetProperty(indicator, propertyInfo.Name, outgoingSeries);
            }
        }

        public void Dispose()
        {
            // Removes the same three subscriptions the constructor added, so a disposed wrapper no
            // longer moves its changed index.
            ChartSource.DataChanged -= UpdateChangedStartIndex;
            foreach (var series in _incomingIndicatorSeries.OfType<ISmallIndicatorSeriesBase>())
            {
                //Зачастую обертки индикаторов существуют дольше, чем CustomDataLine, так что надо явно от них отписываться.
                series.Changed -= OnChartSourceDataChanged;
            }

            _algoContext.SymbolsObserver.QuotesUpdated -= OnSymbolsObserverQuotesUpdated;
        }
    }
}
