using System;
using System.Collections.Generic;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Window calculations shared by the indicators. A window that reaches before the first bar,
    /// or holds a NaN, gives NaN.
    /// </summary>
    internal static class SeriesMath
    {
        public static double Sum(Func<int, double> values, int index, int periods)
        {
            if (periods <= 0 || index - periods + 1 < 0)
            {
                return double.NaN;
            }

            var sum = 0.0;
            for (var i = index - periods + 1; i <= index; i++)
            {
                sum += values(i);
            }

            return sum;
        }

        public static double SimpleAverage(Func<int, double> values, int index, int periods)
        {
            return Sum(values, index, periods) / periods;
        }

        /// <summary>
        /// Weights Periods for the newest value down to 1 for the oldest.
        /// </summary>
        public static double WeightedAverage(Func<int, double> values, int index, int periods)
        {
            if (periods <= 0 || index - periods + 1 < 0)
            {
                return double.NaN;
            }

            var weightedSum = 0.0;
            for (var j = 0; j < periods; j++)
            {
                weightedSum += (periods - j) * values(index - j);
            }

            return weightedSum / (periods * (periods + 1) / 2.0);
        }

        /// <summary>
        /// Least squares line through the last Periods values, x running from 0 (oldest) to
        /// Periods - 1 (current bar). Gives NaN for both when the window is not full.
        /// </summary>
        public static (double Intercept, double Slope) LinearRegression(Func<int, double> values, int index, int periods)
        {
            if (periods <= 1 || index - periods + 1 < 0)
            {
                return (double.NaN, double.NaN);
            }

            double sumX = 0, sumY = 0, sumXY = 0, sumXX = 0;
            for (var x = 0; x < periods; x++)
            {
                var y = values(index - periods + 1 + x);
                sumX += x;
                sumY += y;
                sumXY += x * y;
                sumXX += x * x;
            }

            var slope = (periods * sumXY - sumX * sumY) / (periods * sumXX - sumX * sumX);
            var intercept = (sumY - slope * sumX) / periods;
            return (intercept, slope);
        }

        /// <summary>
        /// Share of the variance of the window explained by its regression line (0 to 1).
        /// </summary>
        public static double RSquared(Func<int, double> values, int index, int periods)
        {
            var (intercept, slope) = LinearRegression(values, index, periods);
            if (double.IsNaN(slope))
            {
                return double.NaN;
            }

            var mean = SimpleAverage(values, index, periods);
            double total = 0, residual = 0;
            for (var x = 0; x < periods; x++)
            {
                var y = values(index - periods + 1 + x);
                total += (y - mean) * (y - mean);
                var fitted = intercept + slope * x;
                residual += (y - fitted) * (y - fitted);
            }

            return total == 0 ? 1 : 1 - residual / total;
        }

        public static double Get(this DataSeries series, int index)
        {
            return index < 0 ? double.NaN : series[index];
        }

        /// <summary>
        /// Stores a value for a bar; bars recalculated later overwrite their old value.
        /// </summary>
        public static void Set(this List<double> values, int index, double value)
        {
            while (values.Count <= index)
            {
                values.Add(double.NaN);
            }

            values[index] = value;
        }

        public static double Get(this List<double> values, int index)
        {
            return index < 0 || index >= values.Count ? double.NaN : values[index];
        }
    }
}
