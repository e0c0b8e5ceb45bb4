/*
 * Value kinds for trade statistics; Timespan, DepositCurrency and TradableCurrency alias
 * TotalTime, MoneyWithPrecisionOfDepositAsset and MoneyWithPrecision8.
 */
namespace Mobile.Domain.TradeStatistics
{
	public enum TradeStatisticItemType
	{
		Money,
		Integer,
		Percent,
		TotalTime,
		MoneyWithUsdSignAsPrefix,
		MoneyWithPrecisionOfDepositAsset,
		MoneyWithPrecision8,
		Decimal,
		Timespan = TotalTime,
		DepositCurrency = MoneyWithPrecisionOfDepositAsset,
		TradableCurrency = MoneyWithPrecision8
	}
}
