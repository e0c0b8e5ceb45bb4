/*
 * Turns indicator requests from algorithm code into nested indicator instances. Each typed method
 * forwards its arguments to GetIndicator with a concrete indicator class. GetIndicator takes the
 * chart source from the first DataSeries argument, or uses the default source given at
 * construction. It then checks that every DataSeries argument belongs to that same source and maps
 * the remaining arguments onto the class's parameter properties by position. Finally it asks the
 * context's wrapper provider for the nested indicator. The default source and the AlgoContext are
 * fixed per accessor instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.SymbolsApi.Small;
using Mobile.Indicators;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;
using Core.Tools.Extensions;

namespace Mobile.AlgoModel.Indicator
{
    public class SmallIndicatorAccessor : IIndicatorsAccessor
    {
        /// <summary>
        /// Supplies the market data lookup, symbol loading and the wrapper provider that builds
        /// nested indicators.
        /// </summary>
        private readonly AlgoContext _algoContext;
        /// <summary>
        /// Used when no DataSeries argument is passed or when its chart source can't be found, for
        /// example for HighMinusLow() or DirectionalMovementSystem(14).
        /// </summary>
        private readonly ISmallChartSource _defaultChartSource;

        public SmallIndicatorAccessor(ISmallChartSource defaultChartSource, AlgoContext algoContext)
        {
            _defaultChartSource = defaultChartSource;
            _algoContext = algoContext;
        }

        /// <summary>
        /// parameterValues must hold one value for each non-shift parameter property, in the order
        /// reflection returns those properties. A count mismatch, or a DataSeries from another
        /// chart source, throws ArgumentException.
        /// </summary>
        public TIndicator GetIndicator<TIndicator>(params object[] parameterValues) where TIndicator : Mobile.Indicators.Interfaces.Indicator
        {
            var chartSource = GetChartSourceFromParametersOrDefault(parameterValues);

            var indicator = GetInternal<TIndicator>(chartSource, parameterValues);

            return indicator;
        }

        private TIndicator GetInternal<TIndicator>(ISmallChartSource chartSource, object[] parameterValues) where TIndicator : Mobile.Indicators.Interfaces.Indicator
        {
            var clrIndicatorType = typeof(TIndicator);

            // Runs before the property mapping, so a series from another symbol or timeframe fails
            // even when the argument count is right.
            if (!ValidateChartSource(chartSource, parameterValues))
            {
                throw new ArgumentException("MarketSeries and source series must be from the same TimeFrame and Symbol", nameof(parameterValues));
            }

            if (!TryGetValuesByPropertyName(clrIndicatorType, parameterValues, out var valuesByPropertyName))
            {
                throw new ArgumentException("Incorrect parameters count.", nameof(parameterValues));
            }

            // Loads base symbol name - symbol used to calculate a nested indicator.
            // The active symbol stays the same.
            _algoContext.SymbolsProvider.LoadBaseSymbol(chartSource.SymbolName);

            // The provider receives the name-to-value map rather than the raw array; if the class
            // has a shift property, the map already holds it set to 0.
            return (TIndicator)_algoContext.IndicatorWrapperProvider
                                           .GetNested(chartSource, clrIndicatorType, valuesByPropertyName, _algoContext)
                                           .Indicator;
        }

        private ISmallChartSource GetChartSourceFromParametersOrDefault(object[] parameterValues)
        {
            // Only the first DataSeries decides the source; any further series are only checked
            // against it in ValidateChartSource.
            var dataSeries = parameterValues.OfType<DataSeries>().FirstOrDefault();
            if (dataSeries == null)
            {
                return _defaultChartSource;
            }

            // A series whose chart source is not known falls back to the default source.
            return _algoContext.MarketDataProvider.FindChartSourceBySeries(dataSeries) ?? _defaultChartSource;
        }

        /// <summary>
        /// Returns true when every DataSeries argument maps to the very same chart source object,
        /// compared by reference on the interface type. It is also true when no DataSeries is
        /// passed at all.
        /// </summary>
        private bool ValidateChartSource(ISmallChartSource validChartSource, object[] parameterValues)
        {
            var chartSources = parameterValues.OfType<DataSeries>()
                                              .Select(dataSeries => _algoContext.MarketDataProvider.FindChartSourceBySeries(dataSeries));
            var all = chartSources.All(chartSourceBySeries => validChartSource == chartSourceBySeries);
            return all;
        }

        private bool TryGetValuesByPropertyName(Type clrIndicatorType,
                                                object[] parameterValues,
                                                out Dictionary<string, object?> valuesByPropertyName)
        {
            valuesByPropertyName = new Dictionary<string, object?>();

            // Collects the properties marked with ParameterAttribute; these are the only
            // properties callers can fill.
            var requirePropertyInfos = clrIndicatorType.GetRuntimeProperties()
                                                       .Where(info => info.GetCustomAttribute<ParameterAttribute>(false) != null)
                                                       .Select(info => info)
                                                       .ToArray();
            // A parameter that also carries ShiftAttribute is never taken from the caller; it is
            // pinned to 0 here.
            var shiftPropertyInfo = requirePropertyInfos.FirstOrDefault(info => info.GetCustomAttribute<ShiftAttribute>(false) != null);
            if (shiftPropertyInfo != null)
            {
                valuesByPropertyName[shiftPropertyInfo.Name] = 0;
            }

            // Values are matched to the remaining names by position. Example: with parameters
            // Source, Periods and Shift and the arguments (closeSeries, 14), the map becomes
            // Source=closeSeries, Periods=14, Shift=0.
            var remainingPropertyInfos = Core.Tools.Extensions.EnumerableExtensions.Except(requirePropertyInfos, shiftPropertyInfo)
                                             .Select(info => info.Name)
                                             .ToArray();
            // Extra or missing arguments fail here, and GetInternal turns false into an
            // ArgumentException.
            if (parameterValues.Length != remainingPropertyInfos.Length)
            {
                return false;
            }

            for (var i = 0; i < remainingPropertyInfos.Length; i++)
            {
                valuesByPropertyName.Add(remainingPropertyInfos[i], parameterValues[i]);
            }

            return true;
        }

        /// <summary>
        /// Dispatches to the matching typed method with the same source and periods. Vidya always
        /// gets 0.65 as its r2Scale, and any value not listed throws ArgumentException.
        /// </summary>
        public MovingAverage MovingAverage(DataSeries source, int periods, MovingAverageType maType)
        {
            return maType switch
                   {
                       MovingAverageType.Simple               => SimpleMovingAverage(source, periods),
                       MovingAverageType.Weighted             => WeightedMovingAverage(source, periods),
                       MovingAverageType.Exponential          => ExponentialMovingAverage(source, periods),
                       MovingAverageType.Triangular           => TriangularMovingAverage(source, periods),
                       MovingAverageType.TimeSeries           => TimeSeriesMovingAverage(source, periods),
                       MovingAverageType.Vidya                => Vidya(source, periods, 0.65),
                       MovingAverageType.WellesWilderSmoothed => WellesWilderSmoothing(source, periods),
                       MovingAverageType.HullMovingAverage    => HullMovingAverage(source, periods),
                       _                                      => throw new ArgumentException("Unknown MA Type")
                   };
        }

        public LinearRegressionIntercept LinearRegressionIntercept(DataSeries source, int periods)
        {
            // The typed methods pass their arguments in the order the target class's parameter
            // properties are reflected. Reordering either side changes which property receives
            // which value.
            return GetIndicator<LinearRegressionInterceptIndicator>(source, periods);
        }

        public LinearRegressionSlope LinearRegressionSlope(DataSeries source, int periods)
        {
            return GetIndicator<LinearRegressionSlopeIndicator>(source, periods);
        }

        public ExponentialMovingAverage ExponentialMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<ExponentialMovingAverageIndicator>(source, periods);
        }

        public Vidya Vidya(DataSeries source, int periods, double r2Scale)
        {
            return GetIndicator<VidyaIndicator>(source, periods, r2Scale);
        }

        public WeightedMovingAverage WeightedMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<WeightedMovingAverageIndicator>(source, periods);
        }

        public SimpleMovingAverage SimpleMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<SimpleMovingAverageIndicator>(source, periods);
        }

        public TriangularMovingAverage TriangularMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<TriangularMovingAverageIndicator>(source, periods);
        }

        public HighMinusLow HighMinusLow()
        {
            // No DataSeries is present, so this and the other parameterless calls run on the
            // default chart source.
            return GetIndicator<HighMinusLowIndicator>();
        }

        public TrueRange TrueRange()
        {
            return GetIndicator<TrueRangeIndicator>();
        }

        public WellesWilderSmoothing WellesWilderSmoothing(DataSeries source, int periods)
        {
            return GetIndicator<WellesWilderSmoothingIndicator>(source, periods);
        }

        public HullMovingAverage HullMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<HullMovingAverageIndicator>(source, periods);
        }

        public SwingIndex SwingIndex(int limitMoveValue)
        {
            return GetIndicator<SwingIndexIndicator>(limitMoveValue);
        }

        /// <summary>
        /// maType is passed on as a plain parameter value instead of being dispatched through
        /// MovingAverage.
        /// </summary>
        public StandardDeviation StandardDeviation(DataSeries source, int periods, MovingAverageType maType)
        {
            return GetIndicator<StandardDeviationIndicator>(source, periods, maType);
        }

        public TimeSeriesMovingAverage TimeSeriesMovingAverage(DataSeries source, int periods)
        {
            return GetIndicator<TimeSeriesMovingAverageIndicator>(source, periods);
        }

        public LinearRegressionForecast LinearRegressionForecast(DataSeries source, int periods)
        {
            return GetIndicator<LinearRegressionForecastIndicator>(source, periods);
        }

        public DirectionalMovementSystem DirectionalMovementSystem(int periods)
        {
            return GetIndicator<DirectionalMovementSystemIndicator>(periods);
        }

        public MedianPrice MedianPrice()
        {
            return GetIndicator<MedianPriceIndicator>();
        }

        public TypicalPrice TypicalPrice()
        {
            return GetIndicator<TypicalPriceIndicator>();
        }

        public AverageTrueRange AverageTrueRange(int periods, MovingAverageType maType)
        {
            // No DataSeries here either, so the default chart source is used; periods and maType
            // fill the two non-shift parameters by position.
            return GetIndicator<AverageTrueRangeIndicator>(periods, maType);
        }

        public AwesomeOscillator AwesomeOscillator()
        {
            // The OneLine indicator classes are requested here and returned under the
            // AwesomeOscillator and AcceleratorOscillator types.
            return GetIndicator<OneLineAwesomeOscillatorIndicator>();
        }

        public AcceleratorOscillator AcceleratorOscillator()
        {
            return GetIndicator<OneLineAcceleratorOscillatorIndicator>();
        }
    }
}
