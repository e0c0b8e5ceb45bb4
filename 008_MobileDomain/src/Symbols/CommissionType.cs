/*
 * Four distinct commission values from 0 to 3, each with one alias. For example, MoneyPerLot
 * equals UsdPerOneLot 1 and PerMillionUsdVolume equals 0.
 */
namespace Mobile.Domain.Symbols
{
    public enum CommissionType
    {
        UsdPerMillionUsdVolume = 0,

        UsdPerOneLot = 1,

        PercentageOfTradingVolume = 2,

        QuoteCurrencyPerOneLot = 3,
        MoneyPerLot = UsdPerOneLot,
        PerMillionUsdVolume = UsdPerMillionUsdVolume,
        PercentageOfVolume = PercentageOfTradingVolume,
        QuoteCurrencyPerLot = QuoteCurrencyPerOneLot,
    }
}
