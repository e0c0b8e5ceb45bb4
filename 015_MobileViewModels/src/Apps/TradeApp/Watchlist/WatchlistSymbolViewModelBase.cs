using System;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// Base of a watchlist symbol row: name, state, spread, high, low and daily change of the wrapped
/// item, kept current through the item's events. While the row lives, the item's spot quotes stay
/// subscribed. When the wrapper swaps in another item, the row follows the new item. While the
/// connection counts as lost, the state shows as Unknown, since the quotes may be stale.
/// </summary>
public abstract class WatchlistSymbolViewModelBase : ViewModel, IWatchlistSymbolViewModelBase
{
    private readonly IDailyChangeValueSourceViewModelFactory _dailyChangeValueSourceViewModelFactory;
    private readonly ISymbolStateDescriptionService _stateDescriptionService;
    private readonly IWatchlistSymbolSpotQuotesSubscriberFactory _spotQuotesSubscriberFactory;
    private readonly ISpecialConnectionLossProvider _specialConnectionLossProvider;

    private readonly ICalculatedField<SymbolState> _symbolState;
    private readonly ICalculatedField<decimal> _spread;
    private readonly ICalculatedField<Quote?> _high;
    private readonly ICalculatedField<Quote?> _low;

    private IWatchlistSymbolItem _watchlistSymbolItem;
    private IWatchlistSymbolSpotQuotesSubscriber _spotQuotesSubscriber;
    private IDailyChangeValueSourceViewModel _dailyChange;

    protected WatchlistSymbolViewModelBase(
        IWatchlistSymbolWrapper watchlistSymbol,
        IDailyChangeValueSourceViewModelFactory dailyChangeValueSourceViewModelFactory,
        ISymbolStateDescriptionService stateDescriptionService,
        IWatchlistSymbolSpotQuotesSubscriberFactory watchlistSymbolSpotQuotesSubscriberFactory,
        ISpecialConnectionLossProvider specialConnectionLossProvider)
    {
        SymbolWrapper = watchlistSymbol;
        _dailyChangeValueSourceViewModelFactory = dailyChangeValueSourceViewModelFactory;
        _stateDescriptionService = stateDescriptionService;
        _spotQuotesSubscriberFactory = watchlistSymbolSpotQuotesSubscriberFactory;
        _specialConnectionLossProvider = specialConnectionLossProvider;

        _symbolState = CalculatedFields.CreateCalculatedField(this, nameof(SymbolState), CalculateSymbolState, SymbolState.Unknown);
        _spread = CalculatedFields.CreateCalculatedField(this, nameof(Spread), CalculateSpread);
        _high = CalculatedFields.CreateCalculatedField(this, nameof(High), () => WatchlistSymbolItem.High);
        _low = CalculatedFields.CreateCalculatedField(this, nameof(Low), () => WatchlistSymbolItem.Low);

        DescribeSymbolStateCommand = new MobileRelayCommand(DescribeSymbolState);

        AttachToItem(watchlistSymbol.WatchlistSymbolItem);
        SymbolWrapper.SymbolItemChanged += OnWrapperSymbolItemChanged;
        _specialConnectionLossProvider.ValueChanged += OnSymbolStateChanged;
    }

    public IWatchlistSymbolWrapper SymbolWrapper { get; }

    /// <summary>
    /// The item the row currently shows; it changes when the wrapper swaps items.
    /// </summary>
    protected IWatchlistSymbolItem WatchlistSymbolItem => _watchlistSymbolItem;

    /// <summary>
    /// Null while the item has no symbol model yet.
    /// </summary>
    protected ISymbol SymbolModel => WatchlistSymbolItem.TryGetSymbolModel();

    public string SymbolName => WatchlistSymbolItem.Name;

    public SymbolState SymbolState => _symbolState.Value;

    /// <summary>
    /// Read from the item each time: the repository renumbers the items after a move, and the edit page re-sorts by it.
    /// </summary>
    public int SortOrder => WatchlistSymbolItem.SortOrder;

    /// <summary>
    /// In pips; zero while either side has no quote.
    /// </summary>
    public decimal Spread => _spread.Value;

    public Quote? High => _high.Value;

    public Quote? Low => _low.Value;

    public IMobileCommand DescribeSymbolStateCommand { get; }

    public IDailyChangeValueSourceViewModel DailyChange
    {
        get => _dailyChange;
        private set => SetProperty(ref _dailyChange, value);
    }

    public decimal? PriceDeviationInPips => DailyChange?.PriceDeviationInPips;

    public decimal? PriceDeviationInPercentage => DailyChange?.PriceDeviationInPercentage;

    public ISymbolPriceDeviation SymbolPriceDeviationInPips => new SymbolPriceDeviation(PriceDeviationInPips, SymbolState);

    public ISymbolPriceDeviation SymbolPriceDeviationInPercentage => new SymbolPriceDeviation(PriceDeviationInPercentage, SymbolState);

    /// <summary>
    /// Called after the shown state may have changed (item state or connection loss).
    /// </summary>
    protected virtual void OnSymbolStateChanged()
    {
        _symbolState.Refresh();
        RaiseDeviationsChanged();
    }

    /// <summary>
    /// Called after the daily change of the item changed.
    /// </summary>
    protected virtual void OnDailyChangeValueSourceInvalidated()
    {
        RaiseDeviationsChanged();
    }

    private void RaiseDeviationsChanged()
    {
        RaisePropertyChanged(nameof(PriceDeviationInPips));
        RaisePropertyChanged(nameof(PriceDeviationInPercentage));
        RaisePropertyChanged(nameof(SymbolPriceDeviationInPips));
        RaisePropertyChanged(nameof(SymbolPriceDeviationInPercentage));
    }

    private SymbolState CalculateSymbolState()
    {
        return _specialConnectionLossProvider.Value ? SymbolState.Unknown : WatchlistSymbolItem.SymbolState;
    }

    private decimal CalculateSpread()
    {
        var ask = WatchlistSymbolItem.Ask;
        var bid = WatchlistSymbolItem.Bid;
        if (!ask.HasValue || !bid.HasValue)
        {
            return 0m;
        }

        return (ask.Value - bid.Value).ToPips();
    }

    private void DescribeSymbolState()
    {
        _stateDescriptionService.DescribeSymbolState(SymbolState);
    }

    private void AttachToItem(IWatchlistSymbolItem item)
    {
        _watchlistSymbolItem = item;
        _watchlistSymbolItem.SymbolStateChanged += OnSymbolStateChanged;
        _watchlistSymbolItem.QuotesChanged += OnQuotesChanged;
        _spotQuotesSubscriber = _spotQuotesSubscriberFactory.Create(item.Id);

        var dailyChange = _dailyChangeValueSourceViewModelFactory.Create(item.DailyChange);
        dailyChange.Invalidated += OnDailyChangeValueSourceInvalidated;
        DailyChange = dailyChange;
    }

    private void DetachFromItem()
    {
        _watchlistSymbolItem.SymbolStateChanged -= OnSymbolStateChanged;
        _watchlistSymbolItem.QuotesChanged -= OnQuotesChanged;
        _spotQuotesSubscriber?.Dispose();
        _spotQuotesSubscriber = null;

        if (_dailyChange != null)
        {
            _dailyChange.Invalidated -= OnDailyChangeValueSourceInvalidated;
            _dailyChange.Dispose();
        }
    }

    private void OnWrapperSymbolItemChanged()
    {
        DetachFromItem();
        AttachToItem(SymbolWrapper.WatchlistSymbolItem);

        RaisePropertyChanged(nameof(SymbolName));
        _spread.Refresh();
        _high.Refresh();
        _low.Refresh();
        OnSymbolStateChanged();
    }

    private void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
    {
        _spread.Refresh();
        _high.Refresh();
        _low.Refresh();
    }

    public override void Dispose()
    {
        SymbolWrapper.SymbolItemChanged -= OnWrapperSymbolItemChanged;
        _specialConnectionLossProvider.ValueChanged -= OnSymbolStateChanged;
        DetachFromItem();
        DescribeSymbolStateCommand.Dispose();

        base.Dispose();
    }
}
