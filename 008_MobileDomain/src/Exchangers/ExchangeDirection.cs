namespace Mobile.Domain.Exchangers;

/// <summary>
/// Which way an amount is converted relative to the deposit asset. OppositeToQuotes converts an
/// amount in a symbol's quote asset into the deposit asset, the same as ToDepositAssetFrom.
/// </summary>
public enum ExchangeDirection
{
    ToDepositAssetFrom,
    FromDepositAssetTo,
    OppositeToQuotes = ToDepositAssetFrom,
}
