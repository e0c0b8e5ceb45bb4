/*
 * Net profit text of a position, with a sign prefix, the deposit asset's display name and its
 * digit count. OnPositionRecalculated invalidates it so it recalculates.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public partial class ProfitFormattedWithPrefixValueSource : ValueSourcePerDependency<string>
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IPosition _position;

    private void OnPositionRecalculated(IPosition position)
    {
        Invalidate();
    }

    protected override string CalculateValue()
    {
        // Until the deposit asset provider is ready there is no name or digit count to format
        // with, so the text is empty. It is also empty while the position has no net profit.
        if (!_depositAssetProvider.IsReady)
        {
            return string.Empty;
        }

        var netProfit = _position.Profits.NetProfit;

        return !netProfit.HasValue
            ? string.Empty
            : _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                netProfit.Value,
                _depositAssetProvider.DepositAsset.DisplayName,
                _depositAssetProvider.DepositAsset.Info.Digits
            );
    }
}
