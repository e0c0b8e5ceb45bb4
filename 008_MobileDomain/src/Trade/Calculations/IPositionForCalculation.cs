using Mobile.Domain.Instrumentation;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

/// <summary>
/// Also lists ITradeSideInfo and ISymbolNameInfo, which are already inherited through IMarginInfo;
/// this adds no members.
/// </summary>
public interface IPositionForCalculation : 
    IDomainObjectWithId,
    IMarginInfo,
    ITradeSideInfo,
    ISymbolNameInfo,
    ISizePosition
{
    /// <summary>
    /// Volume of the position
    /// </summary>
    decimal Volume
    {
        get;
    }

    /// <summary>
    /// Stake is nullable, unlike Volume, so a position may have no stake.
    /// </summary>
    decimal? Stake
    {
        get;
    }

    /// <summary>
    /// Opening price of the position
    /// </summary>
    decimal EntryPrice { get; }

    /// <summary>
    /// Estimated price on which the position will be closed
    /// </summary>
    decimal? EstimatedClosePrice { get; }

    /// <summary>
    /// Value of the position swap in account deposit currency
    /// </summary>
    decimal Swap { get; }

    /// <summary>
    /// Commissions
    /// </summary>
    Commissions Commissions
    {
        get;
    }

    /// <summary>
    /// The value represents how many digits a price can have after a decimal sign
    /// </summary>
    int SymbolPipPosition { get; }

    /// <summary>
    /// it is used to calculate net profit. When investment it exists only for investor
    /// </summary>
    bool IsInvestment { get; }

    decimal PnlConversionFeeRate { get; }

    /// <summary>
    /// All profit values are nullable, so a position may have none computed.
    /// </summary>
    IPositionProfits Profits { get; }

    IDeferExchanger DeferExchanger { get; }
}
