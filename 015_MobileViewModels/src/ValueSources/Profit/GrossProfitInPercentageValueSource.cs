/*
 * Expresses a money value as a percentage of the trading account balance, recomputed whenever an
 * update notification arrives.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Listeners;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public partial class GrossProfitInPercentageValueSource : ValueSourcePerDependency<decimal?>, IUpdatedEventListener
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GrossProfitInPercentageValueSource));

    private readonly IValueSourcePerDependency<decimal?> _numeratorValueSource;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public void OnUpdated()
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        const int percentMultiplier = 100;

        var denominatorValue = _tradingAccountInfoRepository.TradingAccountInfo.Balance;
        // A zero balance gives null instead of a division by zero.
        if (denominatorValue == decimal.Zero)
        {
            return null;
        }

        decimal? result;
        try
        {
            // A null numerator propagates as null. Example: a numerator of 25 and a balance of
            // 1000 give 0.025, then 2.5.
            result = _numeratorValueSource.Value / denominatorValue;
            result *= percentMultiplier;
        }
        catch (OverflowException)
        {
            // Both operands are logged before the exception is rethrown so the failing values can
            // be seen.
            _logger.Warn(
                $"OverflowException additional data. Value of numeratorValueSource: {_numeratorValueSource.Value}; denominatorValue: {denominatorValue};");
            throw;
        }

        return result;
    }
}
