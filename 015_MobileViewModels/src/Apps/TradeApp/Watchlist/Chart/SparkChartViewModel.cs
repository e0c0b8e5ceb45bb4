using Core.Container;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;

/// <summary>
/// The spark chart of a watchlist row: the bids the row has seen, the newest last (at most MaxPoints); it rises
/// when the newest bid is above the oldest.
/// </summary>
[Export(typeof(ISparkChartViewModel), Kind = InstanceKind.PerDependency)]
public sealed class SparkChartViewModel : ViewModel, ISparkChartViewModel
{
    public const int MaxPoints = 60;

    private readonly IWatchlistSymbolWrapper _wrapper;
    private readonly List<double> _points = [];
    private IWatchlistSymbolItem _item;

    public SparkChartViewModel(IWatchlistSymbolWrapper wrapper)
    {
        _wrapper = wrapper;
        _item = wrapper.WatchlistSymbolItem;
        _item.QuotesChanged += OnQuotesChanged;
        _wrapper.SymbolItemChanged += OnSymbolItemChanged;
        AddBid();
    }

    public IReadOnlyList<double> Points => _points.ToArray();

    public SparkChartDirectionType DirectionType => !HasData || _points[^1] == _points[0]
        ? SparkChartDirectionType.Neutral
        : _points[^1] > _points[0] ? SparkChartDirectionType.Positive : SparkChartDirectionType.Negative;

    public bool HasData => _points.Count > 1;

    private void OnQuotesChanged(IQuoteChangedFlags flags) => AddBid();

    private void OnSymbolItemChanged()
    {
        _item.QuotesChanged -= OnQuotesChanged;
        _item = _wrapper.WatchlistSymbolItem;
        _item.QuotesChanged += OnQuotesChanged;
        _points.Clear();
        AddBid();
    }

    private void AddBid()
    {
        if (_item.Bid is not { } bid)
        {
            return;
        }

        _points.Add((double)bid.Value);
        if (_points.Count > MaxPoints)
        {
            _points.RemoveAt(0);
        }

        RaisePropertyChanged(nameof(Points));
        RaisePropertyChanged(nameof(DirectionType));
        RaisePropertyChanged(nameof(HasData));
    }

    public override void Dispose()
    {
        _item.QuotesChanged -= OnQuotesChanged;
        _wrapper.SymbolItemChanged -= OnSymbolItemChanged;
        base.Dispose();
    }
}
