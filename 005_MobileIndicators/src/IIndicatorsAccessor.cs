/*
 * Offers a generic lookup that takes parameter values by position, plus a typed method for each
 * built-in indicator. Each typed method takes a source series, a window length or an average type
 * only where that indicator uses one.
 */
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Gives an indicator the other indicators it builds on. Each one runs on the symbol and time
    /// frame of the series it is given, or of the calling indicator when it takes no series.
    /// </summary>
    public interface IIndicatorsAccessor
    {
        /// <summary>
        /// Because of params object[], the compiler checks neither the count nor the types of the
        /// values passed.
        /// </summary>
        TIndicator GetIndicator<TIndicator>(params object[] parameterValues) where TIndicator : Indicator;

        /// <summary>
        /// maType chooses which kind of average is built. The average true range uses this method
        /// over the true range's Result, and the standard deviation uses it over its own Source.
        /// </summary>
        MovingAverage MovingAverage(DataSeries source, int periods, MovingAverageType maType);

        SimpleMovingAverage SimpleMovingAverage(DataSeries source, int periods);

        ExponentialMovingAverage ExponentialMovingAverage(DataSeries source, int periods);

        WeightedMovingAverage WeightedMovingAverage(DataSeries source, int periods);

        TriangularMovingAverage TriangularMovingAverage(DataSeries source, int periods);

        TimeSeriesMovingAverage TimeSeriesMovingAverage(DataSeries source, int periods);

        Vidya Vidya(DataSeries source, int periods, double r2Scale);

        WellesWilderSmoothing WellesWilderSmoothing(DataSeries source, int periods);

        HullMovingAverage HullMovingAverage(DataSeries source, int periods);

        LinearRegressionIntercept LinearRegressionIntercept(DataSeries source, int periods);

        LinearRegressionSlope LinearRegressionSlope(DataSeries source, int periods);

        LinearRegressionForecast LinearRegressionForecast(DataSeries source, int periods);

        StandardDeviation StandardDeviation(DataSeries source, int periods, MovingAverageType maType);

        /// <summary>
        /// The methods from here to the end take no source series, so they run on the caller's own
        /// symbol and time frame.
        /// </summary>
        HighMinusLow HighMinusLow();

        TrueRange TrueRange();

        MedianPrice MedianPrice();

        TypicalPrice TypicalPrice();

        SwingIndex SwingIndex(int limitMoveValue);

        DirectionalMovementSystem DirectionalMovementSystem(int periods);

        AverageTrueRange AverageTrueRange(int periods, MovingAverageType maType);

        AwesomeOscillator AwesomeOscillator();

        AcceleratorOscillator AcceleratorOscillator();
    }
}
