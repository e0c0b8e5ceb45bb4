/*
 * Lifetime-scoped factory for formatted-profit value sources. It holds the deposit asset provider,
 * the money formatter and the gross-profit factory. Each Create call builds a new value source
 * from these shared services plus the given protection and its price source.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

[Export(InstanceKind.PerLifetimeScope, typeof(IProtectionProfitFormattedWithPrefixValueSourceFactory))]
public class ProtectionProfitFormattedWithPrefixValueSourceFactory : IProtectionProfitFormattedWithPrefixValueSourceFactory
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IProtectionGrossProfitValueSourceFactory _protectionGrossProfitValueSourceFactory;

    public ProtectionProfitFormattedWithPrefixValueSourceFactory(
      IProtectionGrossProfitValueSourceFactory protectionGrossProfitValueSourceFactory,
      IDepositAssetProvider depositAssetProvider,
      IMoneyFormatter moneyFormatter)
    {
        _protectionGrossProfitValueSourceFactory = protectionGrossProfitValueSourceFactory;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
    }

    public IProtectionProfitFormattedWithPrefixValueSource Create(
      IProtection protection,
      IProtectionPriceValueSource protectionPriceValueSource)
    {
        // Every created source receives the same formatter, deposit asset provider and
        // gross-profit factory; only the protection and the price source differ from call to call.
        return new ProtectionProfitFormattedWithPrefixValueSource(
          protection,
          _protectionGrossProfitValueSourceFactory,
          protectionPriceValueSource,
          _depositAssetProvider,
          _moneyFormatter);
    }
}
