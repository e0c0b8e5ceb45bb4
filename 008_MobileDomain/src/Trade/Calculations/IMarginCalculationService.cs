using System.Collections.Generic;

namespace Mobile.Domain.Trade.Calculations;

public interface IMarginCalculationService
{
    decimal CalculateActiveBonus(decimal cashEquity, decimal totalBonus);
    /// <summary>
    /// Needs the output of CalculateActiveBonus, so that method runs first.
    /// </summary>
    decimal CalculateEquity(decimal cashEquity, decimal activeBonus);
    decimal CalculateMargin(IEnumerable<IMarginInfo> margins, IMarginPerSymbolCalculationStrategy strategy);
    /// <summary>
    /// Needs equity and margin, so both are computed before it.
    /// </summary>
    decimal CalculateFreeMargin(decimal equity, decimal margin);

    /// <summary>
    /// this method returns null if margin = 0, that means that margin level is infinity
    /// </summary>
    decimal? CalculateMarginLevel(decimal equityWithoutClosingCommissions, decimal margin);
}
