/*
 * Minimum managed funds thresholds, from FromZero (0) to FromOneMillion (6); All shares FromZero's
 * value 0, so the two names are interchangeable.
 */
namespace Mobile.Domain.Copy.StrategyProviders.Filter.Options
{
    public enum StrategyFundsInManagement : int
    {
        FromZero,
        FromOneThousand,
        FromTenThousand,
        FromFiftyThousand,
        FromOneHundredThousand,
        FromFiveHundredThousand,
        FromOneMillion,
        All = FromZero,
    }
}
