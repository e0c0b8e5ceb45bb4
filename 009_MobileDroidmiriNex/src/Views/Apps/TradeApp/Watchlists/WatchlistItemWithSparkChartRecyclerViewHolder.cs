/*
 * Keeps one watchlist row in step with its symbol view model. The row shows the symbol name and
 * status, buy and sell buttons with ask and bid and trend-coloured strokes, high/low/spread
 * labels, a position-count badge, the daily deviation and a spark chart. When the binding context
 * swaps the data context, the old model is unsubscribed and its per-symbol details are hidden, and
 * the new model is drawn at once. The new model's property-changed handlers are attached through
 * the main-thread dispatcher, which then queues a full refresh. Every change notification becomes
 * a UI-dispatcher action that runs only if the row is still bound to the same model, so late
 * updates for a recycled row are dropped.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using Google.Android.Material.Button;
using Java.Lang;
using Mobile.Domain.Symbols.Trend;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists.Chart;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;
using Mobile.ViewModels.Converters;
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using Core.Binding.BindingContext;
using Core.Tools.Threading.Dispatcher;
using Core.Tools;
using Resources = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class WatchlistItemWithSparkChartRecyclerViewHolder : BaseRecyclerViewHolder<IWatchlistSymbolWithSparkChartViewModel>
{
    /// <summary>
    /// Label templates whose placeholder is filled with the high, low or spread value; the
    /// non-breaking space keeps the prefix and the value from being wrapped onto separate lines.
    /// </summary>
    private static readonly string _highFormat = "H:\u00A0{0}";    
    private static readonly string _lowFormat = "L:\u00A0{0}";    
    private static readonly string _spreadFormat = "S:\u00A0{0}";    

    private MaterialButton? _buyButton;        
    private TextView? _buyButtonFirstLineTextView;    

    private TextView? _buyButtonSecondLineTextView;    

    private ColorStateList? _colorOnSurfaceVariant;    

    private TextView? _dailyDeviationTextView;    

    /// <summary>
    /// Copy of the model's IsSymbolEnabled, taken by UpdatePrimaryProperties and read by both
    /// appearance setters to choose stroke colour and text style.
    /// </summary>
    private bool _isTradeButtonEnabled;    

    /// <summary>
    /// Stroke colours resolved once from the theme by InitColorsIfRequired and then reused for
    /// every update.
    /// </summary>
    private ColorStateList? _negativeAccentColor;    

    private TextView? _noDataTextView;    

    private TextView? _positionCountTextView;    

    private ColorStateList? _positiveAccentColor;    

    /// <summary>
    /// Set when the deviation label has been made visible for the current model, so visibility is
    /// changed only once; HideDetails clears it when the model is replaced.
    /// </summary>
    private bool _priceDeviationInPercentageShown;    

    private MaterialButton? _sellButton;    

    private TextView? _sellButtonFirstLineTextView;    

    private TextView? _sellButtonSecondLineTextView;    

    private SparkChartCanvasView? _sparkChartCanvasView;    

    private ImageView? _statusImageView;    

    private TextView? _symbolNameTextView;    

    /// <summary>
    /// Same pattern for the status icon: set by OnSymbolStatusUpdated, cleared by HideDetails.
    /// </summary>
    private bool _symbolStatusShown;

    /// <summary>
    /// Last non-None trend shown on the buy button (ask) and the sell button (bid); the direction
    /// handlers compare against these to skip repeated values.
    /// </summary>
    private TrendDirection _askDirection = TrendDirection.None;

    private TrendDirection _bidDirection = TrendDirection.None;

    /// <summary>
    /// Both subscriptions are made once per holder; the click handlers read CurrentViewModel when
    /// tapped, so they follow each rebind.
    /// </summary>
    public WatchlistItemWithSparkChartRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
        context.DataContextChanged += OnDataContextChangedInUIThread;
        SubscribeToButtonsClicks();
    }

    /// <summary>
    /// Model the row is bound to; ScheduleForUIThread compares queued work against it by reference
    /// to drop updates meant for a previous binding.
    /// </summary>
    private IWatchlistSymbolWithSparkChartViewModel? CurrentViewModel { get; set; }

    /// <summary>
    /// Static captions only; the second lines of the buttons are filled later by OnBidUpdated and
    /// OnAskUpdated.
    /// </summary>
    protected override void Localize(View view)
    {
        base.Localize(view);

        NoDataTextView.Text = "No Data";
        SellButtonFirstLineTextView.Text = MobileStrings.Sell;
        BuyButtonFirstLineTextView.Text = MobileStrings.Buy;
    }

    /// <summary>
    /// Queues action on the UI dispatcher; when it runs, it does nothing unless the row is still
    /// bound to sender. For example, a Bid change raised for model A that executes after the row
    /// was rebound to B is discarded. The name string labels the queued work.
    /// </summary>
    private void ScheduleForUIThread(IWatchlistSymbolWithSparkChartViewModel sender, Action action)
    {
        InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
            {
                if (!ReferenceEquals(CurrentViewModel, sender) || CurrentViewModel is null)
                    return;

                action();
            },
            nameof(WatchlistItemWithSparkChartRecyclerViewHolder) + '.' + nameof(ScheduleForUIThread));
    }

    #region View model

    /// <summary>
    /// Order matters: the old model is captured before CurrentViewModel is replaced so the queued
    /// unsubscribe detaches the right instance, and HideDetails resets the shown flags so the next
    /// model's status and deviation make their views visible again.
    /// </summary>
    private void OnDataContextChangedInUIThread(object sender, EventArgs e)
    {
        if (CurrentViewModel is not null)
        {
            var previousViewModel = CurrentViewModel;
            
            InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
                {
                    UnsubscribeInMainThread(previousViewModel);
                },
                nameof(WatchlistItemWithSparkChartRecyclerViewHolder) + '.' +
                nameof(UnsubscribeInMainThread));
			
            HideDetails();
        }
        
        // A null DataContext leaves CurrentViewModel null and stops here; a non-null context of
        // another type makes this cast throw.
        var newViewModel = (IWatchlistSymbolWithSparkChartViewModel)DataContext;
        CurrentViewModel = newViewModel;

        if (CurrentViewModel is null)
            return;

        // Subscription happens on the main-thread dispatcher, while the synchronous
        // UpdatePrimaryProperties below gives the row its name, enabled state, spread and chart
        // right away.
        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
            {
                SubscribeInMainThread(newViewModel);
            },
            nameof(WatchlistItemWithSparkChartRecyclerViewHolder) + '.' +
            nameof(SubscribeInMainThread));
        
        UpdatePrimaryProperties();
    }
    
    /// <summary>
    /// Handlers are attached before the refresh is queued: a value changing after subscription
    /// raises its own event, and one that changed before it is picked up by the queued refresh.
    /// </summary>
    private void SubscribeInMainThread(IWatchlistSymbolWithSparkChartViewModel viewModel)
    {
        viewModel.PropertyChanged += OnDataContextPropertyChanged;
        viewModel.ChartViewModel.PropertyChanged += OnChartViewModelPropertyChanged;
		
        ScheduleUpdatePrimaryProperties();
        ScheduleUpdateSecondaryProperties();
    }

    /// <summary>
    /// Only Points, HasData and DirectionType are handled; other chart property names are ignored.
    /// </summary>
    private void OnChartViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        ScheduleForUIThread(CurrentViewModel!, () =>
        {
            switch (e.PropertyName)
            {
                case nameof(ISparkChartViewModel.Points):
                    OnChartPointsUpdated();
                    break;
                case nameof(ISparkChartViewModel.HasData):
                    OnHasDataUpdated();
                    break;
                case nameof(ISparkChartViewModel.DirectionType):
                    OnChartDirectionTypeUpdated();
                    break;
            }
        });
    }

    /// <summary>
    /// Invisible rather than Gone keeps the label's space in the layout while data is present.
    /// </summary>
    private void OnHasDataUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        NoDataTextView.Visibility = CurrentViewModel.ChartViewModel.HasData ? ViewStates.Invisible : ViewStates.Visible;
    }

    private void OnChartDirectionTypeUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        SparkChartCanvasView.DirectionType = CurrentViewModel.ChartViewModel.DirectionType;
    }

    /// <summary>
    /// Ask is shown on the buy button's second line, and each update also makes that line visible.
    /// </summary>
    private void OnAskUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        SetBuyButtonShowDetails(true);

        var ask = QuoteToFormattedStringConverter.Instance.Convert(CurrentViewModel?.Ask);
        BuyButtonSecondLineTextView.SetText(ask, TextView.BufferType.Spannable);
    }

    private void SetBuyButtonShowDetails(bool show)
    {
        BuyButtonSecondLineTextView.Visibility = show ? ViewStates.Visible : ViewStates.Invisible;
    }

    private void SetSellButtonShowDetails(bool show)
    {
        SellButtonSecondLineTextView.Visibility = show ? ViewStates.Visible : ViewStates.Invisible;
    }

    /// <summary>
    /// Bid feeds the sell button's second line, mirroring OnAskUpdated.
    /// </summary>
    private void OnBidUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        SetSellButtonShowDetails(true);

        var bid = QuoteToFormattedStringConverter.Instance.Convert(CurrentViewModel?.Bid);
        SellButtonSecondLineTextView.SetText(bid, TextView.BufferType.Spannable);
    }

    private void OnChartPointsUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        SparkChartCanvasView.Points = CurrentViewModel.ChartViewModel.Points;
    }

    /// <summary>
    /// Applies all three chart values at once; used by UpdatePrimaryProperties when the whole row
    /// is redrawn.
    /// </summary>
    private void UpdateChartProperties()
    {
        if (CurrentViewModel is null)
            return;
        
        var chartViewModel = CurrentViewModel.ChartViewModel;
        NoDataTextView.Visibility = chartViewModel.HasData ? ViewStates.Invisible : ViewStates.Visible;
        SparkChartCanvasView.DirectionType = chartViewModel.DirectionType;
        SparkChartCanvasView.Points = chartViewModel.Points;
    }

    /// <summary>
    /// Must receive the same instance that SubscribeInMainThread was given, which is why the caller
    /// passes the captured previous model.
    /// </summary>
    private void UnsubscribeInMainThread(IWatchlistSymbolWithSparkChartViewModel viewModel)
    {
        viewModel.PropertyChanged -= OnDataContextPropertyChanged;
        viewModel.ChartViewModel.PropertyChanged -= OnChartViewModelPropertyChanged;
    }
    
    /// <summary>
    /// Maps each model property to the view it affects; Low, High and Spread share one updater that
    /// rewrites all three labels.
    /// </summary>
    private void OnDataContextPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        ScheduleForUIThread(CurrentViewModel!, () =>
        {
            switch (e.PropertyName)
            {
                case nameof(CurrentViewModel.SymbolState):
                    OnSymbolStatusUpdated();
                    break;
                case nameof(CurrentViewModel.IsSymbolEnabled):
                    OnIsSymbolEnabledUpdated();
                    break;
                case nameof(CurrentViewModel.Bid):
                    OnBidUpdated();
                    break;
                case nameof(CurrentViewModel.Ask):
                    OnAskUpdated();
                    break;
                case nameof(CurrentViewModel.BidDirection):
                    OnBidDirectionUpdated();
                    break;
                case nameof(CurrentViewModel.AskDirection):
                    OnAskDirectionUpdated();
                    break;
                case nameof(CurrentViewModel.PositionsCount):
                    OnPositionsCountUpdated();
                    break;
                case nameof(CurrentViewModel.DailyDeviationText):
                    OnPriceDeviationInPercentageUpdated();
                    break;
                case nameof(CurrentViewModel.Low):
                case nameof(CurrentViewModel.High):
                case nameof(CurrentViewModel.Spread):
                    OnSpreadUpdated();
                    break;
                // A null or empty property name means any property may have changed: primary
                // values are redrawn now, inside this queued action, and secondary ones are queued
                // as separate actions.
                case null:
                case "":
                    UpdatePrimaryProperties();
                    ScheduleUpdateSecondaryProperties();
                    break;
            }
        });
    }

    /// <summary>
    /// Runs for Low, High or Spread changes and on full redraws; each label gets its template
    /// filled with the current value.
    /// </summary>
    private void OnSpreadUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        LowTextView.Text = StringFormatConverter.ConvertStatic(_lowFormat, CurrentViewModel.Low)!;
        HighTextView.Text = StringFormatConverter.ConvertStatic(_highFormat, CurrentViewModel.High)!;
        SpreadTextView.Text = StringFormatConverter.ConvertStatic(_spreadFormat, CurrentViewModel.Spread)!;
    }

    /// <summary>
    /// The enabled state is read in UpdatePrimaryProperties, so a change redraws the name, button
    /// styles, spread labels and chart.
    /// </summary>
    private void OnIsSymbolEnabledUpdated()
    {
        UpdatePrimaryProperties();
    }

    /// <summary>
    /// The first status update after a bind reveals the icon; every update then sets the icon for
    /// the state and colours the symbol name to match.
    /// </summary>
    private void OnSymbolStatusUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        if (!_symbolStatusShown)
        {
            _symbolStatusShown = true;
            
            StatusImageView.Visibility = ViewStates.Visible;
        }

        var imageId = SymbolStateToImageIdConverter.Convert(CurrentViewModel.SymbolState);
        StatusImageView.SetImageResource(imageId);

        var color = SymbolStateToTextColorConverter.ConvertStatic(CurrentViewModel.SymbolState, SymbolNameTextView, null);
        SymbolNameTextView.SetTextColor(color);
    }

    /// <summary>
    /// Runs only when a previous model is being replaced; it hides the status icon and deviation
    /// label until the new model reports them, and resets both flags.
    /// </summary>
    private void HideDetails()
    {
        StatusImageView.Visibility = ViewStates.Invisible;
        DailyDeviationTextView.Visibility = ViewStates.Invisible;

        _symbolStatusShown = false;
        _priceDeviationInPercentageShown = false;
    }

    #region ui

    /// <summary>
    /// Requires a bound model: callers check CurrentViewModel first or run inside
    /// ScheduleForUIThread. _isTradeButtonEnabled is set before the appearance setters because they
    /// read it. Bid and ask text, trend directions and secondary details are not touched here.
    /// </summary>
    private void UpdatePrimaryProperties()
    {
        SymbolNameTextView.Text = CurrentViewModel!.SymbolName;

        _isTradeButtonEnabled = CurrentViewModel.IsSymbolEnabled;

        SetBuyControlsAppearance();
        SetSellControlsAppearance();

        OnSpreadUpdated();

        UpdateChartProperties();
    }

    /// <summary>
    /// Each step is queued as its own action so each one re-checks that the row is still bound to
    /// the same model before it runs.
    /// </summary>
    private void ScheduleUpdatePrimaryProperties()
    {
        ScheduleForUIThread(CurrentViewModel!, () => SymbolNameTextView.Text = CurrentViewModel!.SymbolName);
        ScheduleForUIThread(CurrentViewModel!, OnBidDirectionUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnAskDirectionUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnChartPointsUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnAskUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnBidUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnSpreadUpdated);
    }

    /// <summary>
    /// Secondary details that HideDetails may have hidden and that the synchronous redraw does not
    /// set.
    /// </summary>
    private void ScheduleUpdateSecondaryProperties()
    {
        ScheduleForUIThread(CurrentViewModel!, OnSymbolStatusUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnPositionsCountUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnPriceDeviationInPercentageUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnHasDataUpdated);
        ScheduleForUIThread(CurrentViewModel!, OnChartDirectionTypeUpdated);
    }

    /// <summary>
    /// A None direction or a repeat of the stored one is ignored, so the buy button keeps its last
    /// trend colour; for example Up, None, Up restyles the button only once.
    /// </summary>
    private void OnAskDirectionUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        var askDirection = CurrentViewModel.AskDirection;
        if (_askDirection == askDirection || askDirection == TrendDirection.None)
            return;

        _askDirection = askDirection;

        SetBuyControlsAppearance();
    }

    private void OnBidDirectionUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        var bidDirection = CurrentViewModel.BidDirection;
        if (_bidDirection == bidDirection || bidDirection == TrendDirection.None)
            return;

        _bidDirection = bidDirection;

        SetSellControlsAppearance();
    }

    /// <summary>
    /// Styles the buy button from the ask trend and the enabled flag: stroke first, then both text
    /// lines.
    /// </summary>
    private void SetBuyControlsAppearance()
    {
        if (CurrentViewModel is null)
            return;
        
        SetTradeButtonBackground(BuyButton, _askDirection, _isTradeButtonEnabled);
        SetTradeButtonTextAppearance(textView: BuyButtonFirstLineTextView, _askDirection, _isTradeButtonEnabled);
        SetTradeButtonTextAppearance(textView: BuyButtonSecondLineTextView, _askDirection, _isTradeButtonEnabled);
    }

    private void SetSellControlsAppearance()
    {
        if (CurrentViewModel is null)
            return;
        
        SetTradeButtonBackground(SellButton, _bidDirection, _isTradeButtonEnabled);
        SetTradeButtonTextAppearance(SellButtonFirstLineTextView, _bidDirection, _isTradeButtonEnabled);
        SetTradeButtonTextAppearance(SellButtonSecondLineTextView, _bidDirection, _isTradeButtonEnabled);
    }

    /// <summary>
    /// The trend and enabled flag pick a text appearance resource, which is applied with the item
    /// view's context.
    /// </summary>
    private void SetTradeButtonTextAppearance(TextView? textView, TrendDirection? trendDirection, bool enabled)
    {
        var textAppearanceId = TrendDirectionToThemeConverter.Convert(trendDirection, enabled);
        textView.SetTextAppearanceCompat(ItemView.Context, textAppearanceId);
    }

    /// <summary>
    /// Colours are resolved from the first view's theme and cached, so later calls skip the lookup.
    /// </summary>
    private void InitColorsIfRequired(View view)
    {
        _positiveAccentColor ??= ColorStateList.ValueOf(view.GetMaterialColor(Resources.Attribute.colorPositiveAccent));
        _negativeAccentColor ??= ColorStateList.ValueOf(view.GetMaterialColor(Resources.Attribute.colorNegativeAccent));
        _colorOnSurfaceVariant ??= ColorStateList.ValueOf(view.GetMaterialColor(Resources.Attribute.colorOnSurfaceVariant));
    }

    /// <summary>
    /// When enabled, Down gives the negative accent and Up or None the positive accent; when
    /// disabled, the on-surface variant is used whatever the direction.
    /// </summary>
    private void SetTradeButtonBackground(MaterialButton? tradeButton, TrendDirection? trendDirection, bool isEnabled)
    {
        InitColorsIfRequired(tradeButton!);
        
        var strokeColor = isEnabled 
            ? trendDirection == TrendDirection.Down ? _negativeAccentColor : _positiveAccentColor
            : _colorOnSurfaceVariant;
        
        tradeButton!.StrokeColor = strokeColor;
    }

    private void OnPositionsCountUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        // Example: 7 gives a one-digit badge with no horizontal padding; 12 uses the dimension
        // resource for padding; 0 or less hides the badge with Gone, so it takes no space.
        var positionsCount = CurrentViewModel.PositionsCount;
        PositionCountTextView.Text = positionsCount.ToString();

        var isOnlyOneDigitLength = positionsCount < 10;
        var isVisible = positionsCount > 0;

        SetPositionsCountStyle(isOnlyOneDigitLength, isVisible);
    }

    private void SetPositionsCountStyle(bool isOnlyOneDigitLength, bool isVisible)
    {
        // The dimension is read in pixels and truncated to int, then applied to both start and end
        // padding.
        var horizontalPadding = isOnlyOneDigitLength
            ? 0
            : (int)Application.Context.Resources.GetDimension(Resources.Dimension.watchlist_positionscountlabel_paddingHorizontal);

        PositionCountTextView.SetPaddingRelative(horizontalPadding, 0, horizontalPadding, 0);
        PositionCountTextView.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
    }
        
    /// <summary>
    /// Same reveal-once pattern as the status icon; the colour comes from the numeric percentage,
    /// while the text is the model's preformatted DailyDeviationText.
    /// </summary>
    private void OnPriceDeviationInPercentageUpdated()
    {
        if (CurrentViewModel is null)
            return;
        
        if (!_priceDeviationInPercentageShown)
        {
            _priceDeviationInPercentageShown = true;
            
            DailyDeviationTextView.Visibility = ViewStates.Visible;
        }

        var color = DailyChangeToColorConverter.Convert(CurrentViewModel.SymbolPriceDeviationInPercentage, DailyDeviationTextView);
        DailyDeviationTextView.Text = CurrentViewModel.DailyDeviationText;
        DailyDeviationTextView.SetTextColor(color);
    }
    #endregion

    #endregion

    /// <summary>
    /// Called once from the constructor; each handler uses the null-conditional operator, so a tap
    /// with no bound model does nothing.
    /// </summary>
    private void SubscribeToButtonsClicks()
    {
        BuyButton.Click += OnBuyButtonOnClick;
        SellButton.Click += OnSellButtonOnClick;
        ItemView.Click += OnItemViewOnClick;
        ItemView.LongClick += OnItemViewOnLongClick;
        StatusImageView.Click += OnStatusImageViewOnClick;
    }

    private void OnBuyButtonOnClick(object s, EventArgs e)
    {
        CurrentViewModel?.BuyCommand.Execute();
    }

    private void OnSellButtonOnClick(object s, EventArgs e)
    {
        CurrentViewModel?.SellCommand.Execute();
    }

    private void OnItemViewOnClick(object s, EventArgs e)
    {
        CurrentViewModel?.ShowSymbolOverviewCommand.Execute();
    }
    
    /// <summary>
    /// A long press on the row opens the full-screen chart for the bound symbol.
    /// </summary>
    private void OnItemViewOnLongClick(object s, View.LongClickEventArgs e)
    {
        CurrentViewModel?.ShowPhoneFullScreenChartCommand.Execute();
    }

    private void OnStatusImageViewOnClick(object s, EventArgs e)
    {
        CurrentViewModel?.DescribeSymbolStateCommand.Execute();
    }
    
    #region ui

    /// <summary>
    /// Each lookup runs FindViewById once and caches the result in its backing field.
    /// </summary>
    private TextView SymbolNameTextView => _symbolNameTextView ?? (_symbolNameTextView = this.FindViewById<TextView>(Resources.Id.symbolNameTextView));

    private TextView PositionCountTextView => _positionCountTextView ?? (_positionCountTextView = this.FindViewById<TextView>(Resources.Id.positionCountTextView));

    private ImageView StatusImageView => _statusImageView ?? (_statusImageView = this.FindViewById<ImageView>(Resources.Id.statusImageView));

    private SparkChartCanvasView SparkChartCanvasView => _sparkChartCanvasView ?? (_sparkChartCanvasView = this.FindViewById<SparkChartCanvasView>(Resources.Id.sparkChartCanvasView));

    private TextView DailyDeviationTextView => _dailyDeviationTextView ?? (_dailyDeviationTextView = this.FindViewById<TextView>(Resources.Id.dailyDeviationTextView));

    private TextView NoDataTextView => _noDataTextView ?? (_noDataTextView = this.FindViewById<TextView>(Resources.Id.noDataTextView));

    private TextView SellButtonFirstLineTextView => _sellButtonFirstLineTextView ?? (_sellButtonFirstLineTextView = this.FindViewById<TextView>(Resources.Id.sellButtonFirstLineTextView));

    private TextView SellButtonSecondLineTextView => _sellButtonSecondLineTextView ?? (_sellButtonSecondLineTextView = this.FindViewById<TextView>(Resources.Id.sellButtonSecondLineTextView));

    private TextView BuyButtonFirstLineTextView => _buyButtonFirstLineTextView ?? (_buyButtonFirstLineTextView = this.FindViewById<TextView>(Resources.Id.buyButtonFirstLineTextView));

    private TextView BuyButtonSecondLineTextView => _buyButtonSecondLineTextView ?? (_buyButtonSecondLineTextView = this.FindViewById<TextView>(Resources.Id.buyButtonSecondLineTextView));

    private MaterialButton SellButton => _sellButton ?? (_sellButton = this.FindViewById<MaterialButton>(Resources.Id.sellButton));

    private MaterialButton BuyButton => _buyButton ?? (_buyButton = this.FindViewById<MaterialButton>(Resources.Id.buyButton));

    /// <summary>
    /// The high, spread and low labels have no backing field and are looked up on every access.
    /// </summary>
    private TextView HighTextView => this.FindViewById<TextView>(Resources.Id.highTextView);

    private TextView SpreadTextView => this.FindViewById<TextView>(Resources.Id.spreadTextView);

    private TextView LowTextView => this.FindViewById<TextView>(Resources.Id.lowTextView);
    #endregion
}
