/*
 * Container-exported factory that keeps its injected deposit asset provider and money formatter.
 * On every Create it passes them, with the given position, into a new profit text source. The
 * chart's position details wrap the returned sources for thread-safe binding.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

[Export(InstanceKind.Default, typeof(IProfitFormattedWithPrefixValueSourceFactory))]
public class ProfitFormattedWithPrefixValueSourceFactory : IProfitFormattedWithPrefixValueSourceFactory
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;

    public ProfitFormattedWithPrefixValueSourceFactory(
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter
    )
    {
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
    }

    public IValueSourcePerDependency<string> Create(IPosition position)
    {
        return new ProfitFormattedWithPrefixValueSource(position, _depositAssetProvider, _moneyFormatter);
    }
}
