/*
 * Turns a sell-side margin and a buy-side margin for one symbol into one figure. A factory picks
 * the rule from the total-margin calculation type and returns a new, stateless strategy on each
 * call.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;

namespace Mobile.Domain.Trade.Calculations;

[Export(InstanceKind.SingleInstance, typeof(IMarginPerSymbolCalculationStrategyFactory))]
public class MarginPerSymbolCalculationStrategyFactory : IMarginPerSymbolCalculationStrategyFactory
{
    public IMarginPerSymbolCalculationStrategy Create(TotalMarginCalculationType totalMarginCalculationType)
    {
        switch (totalMarginCalculationType)
        {
            case TotalMarginCalculationType.Max:
                return new MaxMarginCalculationStrategy();

            case TotalMarginCalculationType.Sum:
                return new SumMarginCalculationStrategy();

            case TotalMarginCalculationType.Net:
                return new NetMarginCalculationStrategy();

            default:
                // Any type other than Max, Sum or Net is rejected here instead of falling back to
                // a default rule.
                throw new ArgumentOutOfRangeException(nameof(totalMarginCalculationType), totalMarginCalculationType, null);
        }
    }
}

public class MaxMarginCalculationStrategy : IMarginPerSymbolCalculationStrategy
{
    public decimal Calculate(decimal sellMargin, decimal buyMargin)
    {
        // Example: sell 300, buy 200 gives 300.
        return Math.Max(sellMargin, buyMargin);
    }
}

public class NetMarginCalculationStrategy : IMarginPerSymbolCalculationStrategy
{
    public decimal Calculate(decimal sellMargin, decimal buyMargin)
    {
        // Example: sell 300, buy 200 gives 100, and swapping the two also gives 100, because the
        // difference is made positive.
        return Math.Abs(sellMargin - buyMargin);
    }
}
