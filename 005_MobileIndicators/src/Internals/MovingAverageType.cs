/*
 * Lists moving-average kinds, and Vidya, WellesWilderSmoothed and HullMovingAverage take the same
 * values as VIDYA, WilderSmoothing and Hull.
 */
namespace Mobile.Indicators.Internals
{
    public enum MovingAverageType
    {
        Simple,
        Exponential,
        TimeSeries,
        Triangular,
        VIDYA,
        Weighted,
        WilderSmoothing,
        Hull,
        Vidya = VIDYA,
        WellesWilderSmoothed = WilderSmoothing,
        HullMovingAverage = Hull
    }
}
