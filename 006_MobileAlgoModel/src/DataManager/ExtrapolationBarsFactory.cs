/*
 * Builds the average-spacing extrapolation service over the given open-time container; that
 * service reads the container on every call.
 */
using Mobile.Domain.TrendBars.ExtrapolationBars;

namespace Mobile.AlgoModel.DataManager
{
    public static class ExtrapolationBarsFactory
    {
        public static IBarsExtrapolationService CreateAverageOld(IDateTimeKeysContainer openTime)
        {
            var result = new AverageExtrapolationBarsService(openTime);
            return result;
        }
    }
}
