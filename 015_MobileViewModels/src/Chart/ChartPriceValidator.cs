/*
 * Checks that a price is finite; finite values return silently, and otherwise the method logs
 * which kind of non-finite value arrived for the named parameter, the current stack trace, and a
 * developer error.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Chart;

public static class ChartPriceValidator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartPriceValidator));

    public static void ValidateIsFinite(double value, string parameterName)
    {
        if (double.IsFinite(value))
            return;

        // For a non-finite value exactly one of these three checks matches.
        if (double.IsNaN(value))
        {
            _logger.Info("Value is nan: " + parameterName);
        }


        if (double.IsNegativeInfinity(value))
        {
            _logger.Info("value is -infinity: " + parameterName);
        }


        if (double.IsPositiveInfinity(value))
        {
            _logger.Info("value is +infinity: " + parameterName);
        }

        // The stack trace identifies the caller that passed the bad value.
        _logger.Info(Environment.StackTrace);

        _logger.DevError($"CTXM-12422 Invalid data");
    }
}
