/*
 * Formats a money value source for display in the deposit asset, recomputing when a ready status
 * changes.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class MoneyFormattingFromDepositAssetValueSource : ValueSourcePerDependency<string>, IIsReadyChangedListener
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IValueSourcePerDependency<decimal?> _moneyValueSource;

    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        Invalidate();
    }

    protected override string CalculateValue()
    {
        // Before the deposit asset is ready the text is empty, which differs from the no-quotes
        // text shown when the value itself is missing.
        if (!_depositAssetProvider.IsReady)
        {
            return string.Empty;
        }

        if (!_moneyValueSource.Value.HasValue)
        {
            return MobileStrings.NoQuotes;
        }

        // The amount is written with the deposit asset's display name and digit count and with its
        // sign as a prefix.
        return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
            _moneyValueSource.Value.Value,
            _depositAssetProvider.DepositAsset.Info.DisplayName,
            _depositAssetProvider.DepositAsset.Info.Digits);
    }
}
