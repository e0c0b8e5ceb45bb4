/*
 * Runs built-in indicators bar by bar over small in-memory series and compares the output with
 * hand-worked values. It also checks the metadata that describes the simple moving average, and
 * one spark-chart live update. CalculateBars initializes an indicator once and then calculates
 * bars in ascending order, writing into a TestSeries result. TestSeries implements DataSeries as a
 * growable list that reads NaN outside its values. TestMarketDataProvider hands the true range
 * indicator fixed high, low and close series.
 */
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart.Visitors;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Indicators;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.Tests;

/// <summary>
/// The built-in indicators that the algo model runs, calculated bar by bar on short made-up
/// series; every expected value is worked out by hand in the comments.
/// </summary>
public class IndicatorCalculationTests
{
    private const double Precision = 9;

    [Fact]
    public void Simple_moving_average_is_the_mean_of_the_last_periods_values()
    {
        var result = new TestSeries();
        var sma = new SimpleMovingAverageIndicator { Source = TestSeries.Of(1, 2, 3, 4, 5), Periods = 3, Result = result };

        CalculateBars(sma, 5);

        // Bars 0 and 1 have no full window; then (1+2+3)/3, (2+3+4)/3, (3+4+5)/3.
        Assert.True(double.IsNaN(result[0]));
        Assert.True(double.IsNaN(result[1]));
        Assert.Equal(new[] { 2.0, 3.0, 4.0 }, result.Values.Skip(2));
    }

    [Fact]
    public void Exponential_moving_average_moves_two_over_periods_plus_one_towards_each_value()
    {
        var result = new TestSeries();
        var ema = new ExponentialMovingAverageIndicator { Source = TestSeries.Of(1, 2, 3, 4, 5), Periods = 3, Result = result };

        CalculateBars(ema, 5);

        // k = 2 / (3 + 1) = 0.5: 1, 1 + 0.5(2-1) = 1.5, 1.5 + 0.5(3-1.5) = 2.25, 3.125, 4.0625.
        Assert.Equal(new[] { 1, 1.5, 2.25, 3.125, 4.0625 }, result.Values);
    }

    [Fact]
    public void Weighted_moving_average_weighs_the_newest_value_most()
    {
        var result = new TestSeries();
        var wma = new WeightedMovingAverageIndicator { Source = TestSeries.Of(1, 2, 3, 4), Periods = 3, Result = result };

        CalculateBars(wma, 4);

        // (3*3 + 2*2 + 1*1) / 6 = 14/6 and (3*4 + 2*3 + 1*2) / 6 = 20/6.
        Assert.Equal(14.0 / 6, result[2], Precision);
        Assert.Equal(20.0 / 6, result[3], Precision);
    }

    [Fact]
    public void Linear_regression_forecast_is_the_fitted_line_at_the_current_bar()
    {
        var result = new TestSeries();
        var forecast = new LinearRegressionForecastIndicator { Source = TestSeries.Of(1, 3, 2), Periods = 3, Result = result };

        CalculateBars(forecast, 3);

        // x = 0,1,2 and y = 1,3,2: slope = (3*7 - 3*6) / (3*5 - 9) = 0.5, intercept = (6 - 1.5) / 3 = 1.5,
        // value at x = 2: 1.5 + 2 * 0.5 = 2.5.
        Assert.Equal(2.5, result[2], Precision);
    }

    [Fact]
    public void True_range_includes_the_gap_from_the_previous_close()
    {
        var result = new TestSeries();
        var trueRange = new TrueRangeIndicator
        {
            SymbolName = "EURUSD",
            MarketDataProvider = new TestMarketDataProvider(
                high: TestSeries.Of(2, 4, 3),
                low: TestSeries.Of(1, 2, 1),
                close: TestSeries.Of(1.5, 3.5, 2)),
            Result = result,
        };

        CalculateBars(trueRange, 3);

        // Bar 0: 2 - 1 = 1. Bar 1: max(4, 1.5) - min(2, 1.5) = 2.5. Bar 2: max(3, 3.5) - min(1, 3.5) = 2.5.
        Assert.Equal(new[] { 1, 2.5, 2.5 }, result.Values);
    }

    [Fact]
    public void Built_in_indicators_are_described_by_their_metadata()
    {
        // Assert.Single fails if the metadata list holds no entry, or more than one entry, for
        // this indicator type.
        var sma = Assert.Single(StaticIndicatorMetadata.Metadatas, metadata => metadata.Type == typeof(SimpleMovingAverageIndicator));

        Assert.Equal("SMA", sma.ShortName);
        Assert.True(sma.IsOverlay);
        // The parameters must come in this order: Source, then Periods.
        Assert.Equal(new[] { "Source", "Periods" }, sma.Parameters.Select(parameter => parameter.PropertyName));
        Assert.Equal("Main", Assert.Single(sma.Lines).Type);
        Assert.Equal(sma.TypeGuid, StaticIndicatorMetadata.Metadatas.Single(metadata => metadata.Type == typeof(SimpleMovingAverageIndicator)).TypeGuid);
    }

    [Fact]
    public void A_spark_chart_live_update_larger_than_the_source_adds_every_source_bar()
    {
        // Registers the current test thread as the main thread before the main-thread data manager
        // is used.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var dataManager = new MainThreadDataManagerForSparkChart();
        var source = new TrendBarsSourceData(new[] { new DateTime(2026, 1, 5, 10, 0, 0).ToDateTimeWithZeroOffset() },
            new[] { 1.1 }, new[] { 1.2 }, new[] { 1.0 }, new[] { 1.15 }, new[] { 3.0 });

        // The command is given 2 while the source holds a single bar; the test expects only that
        // one bar to be added, with its close of 1.15.
        new ApplyLiveToDataManagerForSparkChartCommand(dataManager, 2).Handle(source);

        Assert.Equal(1, dataManager.RecordCount);
        Assert.Equal(1.15, dataManager.Close[0]);
    }

    private static void CalculateBars(Mobile.Indicators.Interfaces.Indicator indicator, int count)
    {
        // Initialization runs once before any bar. Bars are then calculated in ascending order,
        // which the exponential average needs because each value builds on the previous bar's
        // result.
        indicator.InitializeInternal();
        for (var index = 0; index < count; index++)
        {
            indicator.CalculateInternal(index);
        }
    }

    /// <summary>
    /// Reads outside the stored values return NaN, so a bar the indicator never wrote reads the
    /// same as one it wrote as NaN.
    /// </summary>
    private sealed class TestSeries : DataSeries
    {
        public List<double> Values { get; } = new();

        public static TestSeries Of(params double[] values)
        {
            var series = new TestSeries();
            series.Values.AddRange(values);
            return series;
        }

        public double this[int index]
        {
            get => index >= 0 && index < Values.Count ? Values[index] : double.NaN;
            set
            {
                // Writing past the end pads the gap with NaN: writing index 4 into an empty series
                // gives four NaN values followed by the written one.
                while (Values.Count <= index)
                {
                    Values.Add(double.NaN);
                }

                Values[index] = value;
            }
        }
    }

    /// <summary>
    /// One object serves as provider, market data and market series at once. GetMarketData and
    /// GetSeries return the object itself, so the indicator reads the high, low and close given to
    /// the constructor whatever symbol or time frame it asks for.
    /// </summary>
    private sealed class TestMarketDataProvider : IMarketDataProvider, MarketData, MarketSeries
    {
        public TestMarketDataProvider(DataSeries high, DataSeries low, DataSeries close)
        {
            High = high;
            Low = low;
            Close = close;
        }

        /// <summary>
        /// Series the tests don't supply are fresh empty TestSeries, so every bar of them reads
        /// NaN.
        /// </summary>
        public DataSeries Open => new TestSeries();
        public DataSeries High { get; }
        public DataSeries Low { get; }
        public DataSeries Close { get; }
        public DataSeries TickVolume => new TestSeries();
        public DataSeries Median => new TestSeries();
        public DataSeries Typical => new TestSeries();

        public MarketData GetMarketData(string defaultSymbolName) => this;

        public DataSeries CreateIndicatorSeries(string symbolName, ChartFramePeriod timeFrame) => new TestSeries();

        public MarketSeries GetSeries(ChartFramePeriod timeFrame) => this;
    }
}
