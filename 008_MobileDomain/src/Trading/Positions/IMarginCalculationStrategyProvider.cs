/*
 * Holds the current per-symbol margin strategy; Updated carries no arguments, so subscribers read
 * Strategy again after it fires.
 */
using System;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.Domain.Trading.Positions
{
    public interface IMarginCalculationStrategyProvider
    {
        IMarginPerSymbolCalculationStrategy Strategy { get; }
        event Action Updated;
    }
}
