/*
 * View models for the details panel of an open position on the chart. The abstract base holds the
 * side, the pips text, and thread-safe wrappers around the formatted size and signed profit
 * sources. The side refreshes on the position's Updated event and the pips text on Recalculated.
 * The concrete class adds IsExpanded, which is true only while the chart's selected price
 * scrollable item is this very position. Each level unsubscribes its own handlers in Dispose, and
 * the base also disposes the two wrappers it created.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

[Export(InstanceKind.Context, typeof(IPositionDetailsViewModel))]
public class PositionDetailsViewModel : PositionDetailsViewModelBase, IPositionDetailsViewModel
{
    private readonly IChartContext _chartContext;
    private readonly ICalculatedField<bool> _isExpandedField;

    public PositionDetailsViewModel(
        IPosition position,
        IPanelContext panelContext,
        IPipsFormatService pipsFormatService,
        IFormattedPositionSizeValueSourceFactory formattedPositionSizeValueSourceFactory,
        IProfitFormattedWithPrefixValueSourceFactory profitFormattedWithPrefixValueSourceFactory
    )
        : base(
            position,
            pipsFormatService,
            formattedPositionSizeValueSourceFactory,
            profitFormattedWithPrefixValueSourceFactory
        )
    {
        _chartContext = panelContext.ChartContext;

        _isExpandedField = CalculatedFields.CreateCalculatedField(this, nameof(IsExpanded), CalculateIsExpanded);

        // The change event and MainThreadValue in CalculateIsExpanded are both main-thread views,
        // so the notice and the value read agree.
        _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread +=
            OnSelectedPriceScrollableItemChanged;
    }

    public bool IsExpanded => _isExpandedField.Value;

    private bool CalculateIsExpanded()
    {
        // Reference comparison: when another position or an order is selected, or nothing is,
        // IsExpanded becomes false.
        return _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue == Position;
    }

    private void OnSelectedPriceScrollableItemChanged()
    {
        _isExpandedField.Refresh();
    }

    public override void Dispose()
    {
        _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread -=
            OnSelectedPriceScrollableItemChanged;

        base.Dispose();
    }
}

public abstract class PositionDetailsViewModelBase : ViewModel
{
    private readonly IPipsFormatService _pipsFormatService;
    private readonly ICalculatedField<string> _pipsWithTitle;
    private readonly ICalculatedField<TradeSide> _tradeSide;
    protected readonly IPosition Position;

    protected PositionDetailsViewModelBase(
        IPosition position,
        IPipsFormatService pipsFormatService,
        IFormattedPositionSizeValueSourceFactory formattedPositionSizeValueSourceFactory,
        IProfitFormattedWithPrefixValueSourceFactory profitFormattedWithPrefixValueSourceFactory
    )
    {
        Position = position;
        _pipsFormatService = pipsFormatService;

        // Each source is wrapped for thread-safe binding; the base owns these wrappers and
        // disposes them.
        FormattedSizeViewModel = formattedPositionSizeValueSourceFactory.Create(Position).ToThreadSafeViewModel();
        ProfitFormattedWithPrefixViewModel = profitFormattedWithPrefixValueSourceFactory
            .Create(Position)
            .ToThreadSafeViewModel();

        _tradeSide =
            CalculatedFields.CreateCalculatedField(this, nameof(TradeSide), () => Position.TradeSide);

        _pipsWithTitle =
            CalculatedFields.CreateCalculatedField(this, nameof(PipsWithTitle), FormatPipsWithTitle);

        Position.Updated += OnPositionUpdated;
        Position.Recalculated += OnPositionRecalculated;
    }

    public TradeSide TradeSide => _tradeSide.Value;
    public string PipsWithTitle => _pipsWithTitle.Value;
    public IThreadSafeValueSourceViewModel<string> FormattedSizeViewModel { get; }
    public IThreadSafeValueSourceViewModel<string> ProfitFormattedWithPrefixViewModel { get; }

    private void OnPositionRecalculated(IPosition position)
    {
        _pipsWithTitle.Refresh();
    }

    private string FormatPipsWithTitle()
    {
        // The pips text depends on the symbol's digits info and the pips value, and only
        // Recalculated refreshes it.
        return _pipsFormatService.FormatPipsWithTitle(Position.Symbol.DigitsInfo, Position.Pips);
    }

    private void OnPositionUpdated(IPosition position)
    {
        // Updated refreshes only the side; the size and profit text follow their own sources'
        // events.
        _tradeSide.Refresh();
    }

    public override void Dispose()
    {
        Position.Updated -= OnPositionUpdated;
        Position.Recalculated -= OnPositionRecalculated;

        FormattedSizeViewModel.Dispose();
        ProfitFormattedWithPrefixViewModel.Dispose();

        base.Dispose();
    }
}
