/*
 * Produces evenly spaced axis values for a price range. A rough step is snapped to the nearest
 * value in a 1, 2, 2.5, 5 × 10ⁿ sequence. All multiples of that step between the bounds are then
 * listed. Equal bounds, reversed bounds or an infinite step yield just the minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Chart.Panels;

public static class NiceDigitsGenerator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("NiceDigitsGenerator");

    public static double[] GetLines(double optimalStep, double minValue, double maxValue, int scalePrecision)
    {
        if (Math.Abs(minValue - maxValue) < double.Epsilon)
        {
            return new[] { minValue };
        }

        if (minValue > maxValue)
        {
            _logger.Info("Min price: {0}. Max price: {1}.", minValue, maxValue);
            _logger.Warn("Max price must be greater than Min price.");
            return new[] { minValue };
        }

        if (double.IsInfinity(optimalStep))
        {
            _logger.Warn("OptimalStep can not be Infinity");
            return new[] { minValue };
        }

        double stepSize = GetNiceStepSize(optimalStep, scalePrecision);
        return GenerateGridLinePrices(minValue, maxValue, stepSize, scalePrecision).ToArray();
    }

    private static IEnumerable<double> GenerateGridLinePrices(double minValue, double maxValue, double stepSize, int scalePrecision)
    {
        // Moves the start up to the first multiple of the step at or above the minimum.
        minValue = (Math.Ceiling(minValue / stepSize) * stepSize);

        double current = minValue;
        while (current <= maxValue)
        {
            yield return current;
            // Rounding to the scale precision on each step stops floating-point error from adding
            // up across iterations.
            current = Math.Round(stepSize + current, scalePrecision);
        }
    }

    public static double GetNiceStepSize(double optimalStep, int scalePrecision)
    {
        double prev = 0;
        foreach (double current in GetNiceDigits(scalePrecision))
        {
            if (current > optimalStep)
            {
                // Picks whichever neighbour is closer by ratio. Example with precision 2 and
                // optimalStep 0.03: prev 0.02 gives 1.5, current 0.05 gives 1.67, so 0.02 is
                // chosen.
                return optimalStep / prev > (current / optimalStep) ? current : prev;
            }

            prev = current;
        }

        throw new Exception("Steps are finished!");
    }

    private static IEnumerable<double> GetNiceDigits(int scalePrecision)
    {
        // The 2.5 multiple is skipped in the first decade because 2.5 × 10^-p would need one more
        // decimal than the precision allows.
        double step = Math.Pow(10, 0 - scalePrecision);
        bool lastDigit = true;
        while (true)
        {
            yield return step;
            yield return step * 2;
            if (!lastDigit)
            {
                yield return step * 2.5;
            }

            yield return step * 5;
            lastDigit = false;
            step *= 10;
        }
    }
}
