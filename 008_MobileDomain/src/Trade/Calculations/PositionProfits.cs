/*
 * Holds a position's gross profit, net profit and net profit without closing commissions. A
 * singleton service fills such holders by forwarding to the static ProfitCalculationService. A
 * holder is refreshed in place with UpdateFrom or cleared with Reset. Both replace all three
 * values before raising Updated, so handlers see a consistent set.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Trade.Calculations;

public class PositionProfits : IPositionProfits
{
    public PositionProfits(decimal grossProfit, decimal netProfit, decimal netProfitWithoutClosingCommissions)
    {
        GrossProfit = grossProfit;
        NetProfit = netProfit;
        NetProfitWithoutClosingCommissions = netProfitWithoutClosingCommissions;
    }

    /// <summary>
    /// Leaves all three values null, the same state that Reset produces.
    /// </summary>
    public PositionProfits()
    {
    }

    public decimal? GrossProfit { get; private set; }

    public decimal? NetProfit { get; private set; }
    public decimal? NetProfitWithoutClosingCommissions { get; private set; }

    public event Action? Updated;

    public void UpdateFrom(IPositionProfits other)
    {
        GrossProfit = other.GrossProfit;
        NetProfit = other.NetProfit;
        NetProfitWithoutClosingCommissions = other.NetProfitWithoutClosingCommissions;
        Updated.Raise();
    }

    public void Reset()
    {
        // Null means no profit is known, which is different from a profit of zero.
        GrossProfit = null;
        NetProfit = null;
        NetProfitWithoutClosingCommissions = null;
        Updated.Raise();
    }
}

[Export(InstanceKind.SingleInstance, typeof(IPositionProfitsCalculationService))]
public class PositionProfitsCalculationService : IPositionProfitsCalculationService
{
    public IPositionProfits CalculateProfits(IPositionForCalculation position, int profitAssetDigits, decimal? positionSpotPrice, decimal pnlConversionFeeRate)
    {
        // The static call takes the spot price before the digit count, the reverse of this
        // method's parameter order.
        return ProfitCalculationService.CalculateProfits(position, positionSpotPrice, profitAssetDigits, pnlConversionFeeRate);
    }

    public decimal CalculateConversionFeeRate(IAsset quoteAsset, IAsset depositAsset, decimal pnlConversionFeeRate)
    {
        return ProfitCalculationService.CalculateConversionFeeRate(quoteAsset, depositAsset, pnlConversionFeeRate);
    }
}
