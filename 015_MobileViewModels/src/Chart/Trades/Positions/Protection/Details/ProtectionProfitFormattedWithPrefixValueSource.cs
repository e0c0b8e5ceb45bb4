/*
 * Turns a protection's profit into display text in the deposit asset. An OnUpdated notification
 * invalidates the value. Each recalculation reads the profit source and formats the amount as
 * signed, using the deposit asset's display name and digit count.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Listeners;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

public partial class ProtectionProfitFormattedWithPrefixValueSource : ValueSourcePerDependency<string>, IProtectionProfitFormattedWithPrefixValueSource,
  IUpdatedEventListener
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IValueSourcePerDependency<decimal?> _protectionProfitValueSource;

    public void OnUpdated()
    {
        Invalidate();
    }

    protected override string CalculateValue()
    {
        // The readiness check comes first so that DepositAsset is not read before the provider is
        // ready; this case and a null profit both yield an empty string.
        if (!_depositAssetProvider.IsReady)
        {
            return string.Empty;
        }

        var profit = _protectionProfitValueSource.Value;
        if (profit == null)
        {
            return string.Empty;
        }

        return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(profit.Value, _depositAssetProvider.DepositAsset.DisplayName, _depositAssetProvider.DepositAsset.Info.Digits);
    }
}
