/*
 * Bundles the four fields used to identify a deposit for conversion-rate purposes: plant, trader
 * login, environment and currency. The extensions build this bundle either from a trader account
 * or from a strategy provider's details, and in both cases the deposit currency becomes Currency.
 */
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Conversions;

public readonly struct ConversionRateDepositInfo
{
    public string PlantId { get; }
    public long TraderLogin { get; }
    public string Environment { get; }
    public string Currency { get; }

    public ConversionRateDepositInfo(string plantId, long traderLogin, string environment,
        string currency)
    {
        PlantId = plantId;
        TraderLogin = traderLogin;
        Environment = environment;
        Currency = currency;
    }
}

public static class ConversionRateDepositInfoExtensions
{
    public static ConversionRateDepositInfo ToConversionRateDepositInfo(this ICIdTraderAccount traderAccount)
    {
        return new ConversionRateDepositInfo(traderAccount.PlantId, traderAccount.TraderLogin, traderAccount.Environment,
            traderAccount.DepositCurrency);
    }

    public static ConversionRateDepositInfo ToConversionRateDepositInfo(this IStrategyProvider strategyProvider)
    {
        // The provider's Details is nullable, so NotNull() is applied before any of its fields are
        // read.
        IStrategyProviderDetails details = strategyProvider.Details.NotNull();
        return new ConversionRateDepositInfo(details.PlantId, details.TraderLogin, details.Environment,
            details.DepositCurrency);
    }
}
