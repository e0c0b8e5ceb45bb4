/*
 * Shows a deal's details as cards bound to a view model through expressions. The generic base lays
 * out and binds the text cards, takes each card's view model from an abstract expression that
 * subclasses supply, and hides the map card by default. DealDetailsView supplies those expressions
 * and then, after the base bindings, shows and fills the map card, its chart and the share button.
 * FillChart runs from its own binding and from FillMapCard, so the chart is filled when the card
 * changes and again when its data finishes loading. Share draws a separate SharedDealView off
 * screen, saves it as a PNG and passes the path to the share service.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing.Chart;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;
using Mobile.ViewModels.DealDetails.Volume;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;

/// <summary>
/// Details screen of a closing deal of the account's history: its map card (the deal's results with their icons, its
/// chart with a line naming its bars and points, and Share, which hands the card drawn as SharedDealView to the
/// platform's share sheet), then the cards.
/// </summary>
public class DealDetailsView : DealDetailsView<DealDetailsViewModel>
{
    /// <summary>
    /// The width of the shared picture in pixels; its height follows from the card's content.
    /// </summary>
    private const int SharedPictureWidth = 1080;

    /// <summary>
    /// A single logger for the class; in this code only Share uses it.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DealDetailsView));

    private ClosingDealChart Chart => FindViewById<ClosingDealChart>(Resource.Id.dealMap_chart);

    /// <summary>
    /// Each override points the base class at one card's view model on DealDetailsViewModel. The
    /// base passes these expressions to its line bindings.
    /// </summary>
    protected override Expression<Func<DealDetailsViewModel, bool>> IsLoading => vm => vm.IsLoading;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsSymbolCardViewModel>> SymbolCard => vm => vm.SymbolCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsVolumeCardViewModel>> VolumeCard => vm => vm.VolumeCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsPriceCardViewModel>> PriceCard => vm => vm.PriceCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsInfoCardViewModel>> InfoCard => vm => vm.InfoCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsTimeCardViewModel>> TimeCard => vm => vm.TimeCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsResultsAndFeeCardViewModel>> ResultsCard => vm => vm.ResultsAndFeeCardViewModel;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        var shareButton = FindViewById<Button>(Resource.Id.dealMap_shareButton);
        shareButton.Text = MobileStrings.Share;
        // DataContext is read at click time, not at bind time, so Share uses whichever map card
        // the view model holds when pressed. A null context or a null card makes Share return at
        // once.
        shareButton.Click += (_, _) => Share(DataContext?.ClosingDealMapCardViewModel);
        // This binding runs after the base class has hidden the map card. A card view model shows
        // and fills the card, and null hides it again.
        bindingSet.BindOneWay(FindViewById<View>(Resource.Id.dealDetails_mapCard), (v, card) => FillMapCard(v, card), vm => vm.ClosingDealMapCardViewModel);
        // Binding to IsDataLoaded reruns FillChart when the chart data arrives. The bound value is
        // ignored, and the chart view model is re-read from DataContext; if that read gives null,
        // the summary shows the loading text.
        bindingSet.BindOneWay(Chart, (v, _) => FillChart(DataContext?.ClosingDealMapCardViewModel?.ChartViewModel), vm => vm.ClosingDealMapCardViewModel.ChartViewModel.IsDataLoaded);
    }

    private void FillMapCard(View card, IDealDetailsClosingDealMapCardViewModel? viewModel)
    {
        // Visibility is set before the null check, so a card removed from the view model also
        // hides its view.
        card.Visibility = viewModel == null ? ViewStates.Gone : ViewStates.Visible;
        if (viewModel == null)
            return;

        FindViewById<TextView>(Resource.Id.dealMap_symbolName).Text = viewModel.SymbolName;
        FindViewById<TextView>(Resource.Id.dealMap_symbolDescription).Text = viewModel.SymbolDescription;
        var pnl = Parameter(Resource.Id.dealMap_pnl, MobileStrings.NetPL, viewModel.NetPnl, viewModel.NetPnlCurrency, Resource.Drawable.amountEarned);
        // The converter, built over the parameter view, turns the positive flag into the positive
        // or negative colour for the value text. Pips get the same treatment below.
        pnl.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(pnl).Convert(viewModel.IsNetPnlPositive, default!)!);
        var pips = Parameter(Resource.Id.dealMap_pips, MobileStrings.PipsAsObjective, viewModel.Pips, string.Empty, Resource.Drawable.pips);
        pips.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(pips).Convert(viewModel.IsPipsPositive, default!)!);
        Parameter(Resource.Id.dealMap_duration, MobileStrings.Duration, viewModel.Duration, string.Empty, Resource.Drawable.clock);
        Parameter(Resource.Id.dealMap_fees, MobileStrings.Fees, viewModel.Fees, viewModel.FeesCurrency, Resource.Drawable.feeBox);
        // The direction's icon comes from the trade side through the converter, unboxed to a
        // drawable resource id.
        Parameter(Resource.Id.dealMap_direction, MobileStrings.Direction, viewModel.TradingDirection, string.Empty,
            (int)TradeSideToDealImageIdConverter.Instance.Convert(viewModel.TradeSide, default!)!);
        // Unlike the other parameters, the volume's title comes from the view model instead of a
        // fixed string.
        Parameter(Resource.Id.dealMap_volume, viewModel.VolumeDisplayName, viewModel.Volume, viewModel.VolumeUnit, Resource.Drawable.wallet);
        // Filling the chart here as well as from its IsDataLoaded binding means a new card whose
        // data is already loaded draws at once.
        FillChart(viewModel.ChartViewModel);
    }

    /// <summary>
    /// Fills one DealDetailsOneParameterWithIconView found by id and returns it, so the caller can
    /// adjust it further, for example its value colour.
    /// </summary>
    private DealDetailsOneParameterWithIconView Parameter(int id, string title, string value, string currency, int iconId)
    {
        var parameter = FindViewById<DealDetailsOneParameterWithIconView>(id);
        parameter.DescriptionLabel.Text = title;
        parameter.ValueLabel.Text = value;
        parameter.CurrencyLabel.Text = currency;
        parameter.IconImageView.SetImageResource(iconId);
        return parameter;
    }

    /// <summary>
    /// Hands the chart what it draws with, as SharedDealView does, and names its bars and the deal's
    /// points in the summary line.
    /// </summary>
    private void FillChart(IClosingDealChartViewModel? viewModel)
    {
        var summary = FindViewById<TextView>(Resource.Id.dealMap_chartSummary);
        // The time frame label is set even while loading, and a null view model clears it.
        FindViewById<TextView>(Resource.Id.dealMap_timeFrame).Text = viewModel?.TimeFrameDisplayName;
        // Until the data is loaded, the chart is left as it was and only the summary changes, to
        // the loading text.
        if (viewModel == null || !viewModel.IsDataLoaded)
        {
            summary.Text = MobileStrings.Loading;
            return;
        }

        var xAxis = FindViewById<ClosingDealDateTimeLineView>(Resource.Id.dealMap_xAxis);
        xAxis.ViewPort = viewModel.ViewPort;
        xAxis.DateTimeTransformationCalculator = viewModel.DateTimeTransformationCalculator;
        // The axis receives its view port and time calculator before the chart takes it.
        Chart.XAxis = xAxis;
        Chart.ClosingDealChartBalloons = FindViewById<ClosingDealChartBalloons>(Resource.Id.dealMap_balloons);
        Chart.DealHasProfit = viewModel.DealHasProfit;
        Chart.TrendBarsCount = viewModel.TrendBarsCount;
        Chart.MinMax = viewModel.MinMax;
        Chart.TimeFrame = viewModel.TimeFrame;
        Chart.ViewPort = viewModel.ViewPort;
        Chart.UIThreadDataManager = viewModel.UIThreadDataManager;
        Chart.UserTimeOffsetService = viewModel.UserTimeOffsetService;
        Chart.DateTimeTransformationCalculator = viewModel.DateTimeTransformationCalculator;
        Chart.Points = viewModel.Points;
        // IsDataLoaded is set last, after every input the chart draws with is in place.
        Chart.IsDataLoaded = true;

        var data = viewModel.UIThreadDataManager;
        // The summary reads the first and last bars' open times from the data manager. For
        // example, with RecordCount 120 it uses indexes 0 and 119.
        var last = data.RecordCount - 1;
        // Times are converted from UTC to the user's time by the view model's calculator and
        // formatted with the invariant culture, so the text does not vary with locale.
        string Time(DateTime utc) => viewModel.DateTimeTransformationCalculator.UtcToUserTime(utc).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        // The line reads like "<count> bars <first> to <last>, low <min> high <max>; <side>
        // <price> at <time>, ..." with one entry per point, in the order of Points. A null MinMax
        // leaves low and high empty.
        summary.Text = string.Format(CultureInfo.InvariantCulture, "{0} bars {1} to {2}, low {3} high {4}; {5}", viewModel.TrendBarsCount,
            Time(data.OpenTime[0].DateTime), Time(data.OpenTime[last].DateTime), viewModel.MinMax?.Min, viewModel.MinMax?.Max,
            string.Join(", ", viewModel.Points.ConvertAll(p => string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2}", p.TradeSide, p.Price, Time(p.Time)))));
    }

    /// <summary>
    /// Fills SharedDealView with the card, lays it out at the picture's width, draws it and hands the
    /// picture's file to the share sheet.
    /// </summary>
    private void Share(IDealDetailsClosingDealMapCardViewModel? viewModel)
    {
        if (viewModel == null)
            return;

        // A new view, never attached to the window, is built for every share, so the card on
        // screen is not resized or redrawn.
        var sharedDealView = new SharedDealView(Context!);
        sharedDealView.FillViewWithValues(viewModel);
        // The width is forced to exactly SharedPictureWidth, while the unspecified height spec
        // lets the view take as much height as its content needs. Layout then uses that measured
        // size.
        sharedDealView.Measure(View.MeasureSpec.MakeMeasureSpec(SharedPictureWidth, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        sharedDealView.Layout(0, 0, sharedDealView.MeasuredWidth, sharedDealView.MeasuredHeight);
        // Text sizes are adjusted after layout, once the view has its final size, and before
        // drawing.
        sharedDealView.AdjustTextSizes();
        var picture = sharedDealView.DrawOnCanvas();
        // When no picture is drawn, the share ends here with only a warning in the log.
        if (picture == null)
        {
            _logger.Warn("The deal's picture could not be drawn");
            return;
        }

        // The file name combines the symbol and the deal id. A null DataContext or Deal leaves the
        // id out, giving "deal-<symbol>-.png".
        var path = DroidInfrastructureServices.TemporarySharedFilesService.GetTemporaryFilePath($"deal-{viewModel.SymbolName}-{DataContext?.Deal?.Id}.png");
        // The using block closes the file before it is shared, so the share service receives a
        // complete PNG.
        using (var stream = File.Create(path))
        {
            // PNG is lossless, so the quality argument of 100 does not change the output.
            picture.Compress(Bitmap.CompressFormat.Png!, 100, stream);
        }

        _logger.Info($"Sharing the deal's picture {path} ({picture.Width}x{picture.Height}, QR code for '{viewModel.DeeplinkToShare}')");
        // Only the file path is passed on; its location was chosen by the temporary shared files
        // service.
        DroidInfrastructureServices.ShareFileService.Share(path);
    }
}

/// <summary>
/// Details screen of a closing deal (the account's or a copied one): its cards (symbol, volume,
/// price, info, time, results and fees), each a titled group of "label: value" lines; a line that
/// its card hides is gone.
/// </summary>
public abstract class DealDetailsView<TViewModel> : BaseFullScreenFragment<TViewModel> where TViewModel : class, INavigatableViewModel
{
    /// <summary>
    /// Subclasses share this layout, so every id they look up, such as the map card's, must exist
    /// in it.
    /// </summary>
    protected override int LayoutId => Resource.Layout.DealDetailsView;

    protected abstract Expression<Func<TViewModel, bool>> IsLoading { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsSymbolCardViewModel>> SymbolCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsVolumeCardViewModel>> VolumeCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsPriceCardViewModel>> PriceCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsInfoCardViewModel>> InfoCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsTimeCardViewModel>> TimeCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsResultsAndFeeCardViewModel>> ResultsCard { get; }

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindVisibility(ProgressBar, IsLoading);
        // The map card starts hidden for every subclass. A subclass that has one shows it through
        // its own binding, which runs later because the subclass calls base first.
        FindViewById<View>(Resource.Id.dealDetails_mapCard).Visibility = ViewStates.Gone;

        // Each card is a title set once plus lines bound through Line. A line without a visibility
        // test is shown whenever its card view model is not null.
        Title(Resource.Id.dealDetails_symbolCardTitle, MobileStrings.Symbol);
        Line(bindingSet, Resource.Id.dealDetails_symbolName, SymbolCard, c => $"{c.SymbolNameTitle}: {c.SymbolName}");
        Line(bindingSet, Resource.Id.dealDetails_symbolDescription, SymbolCard, c => $"{c.SymbolDescriptionTitle}: {c.SymbolDescription}");
        Line(bindingSet, Resource.Id.dealDetails_openingDirection, SymbolCard, c => $"{MobileStrings.DealDetails_OpeningDirection}: {c.OpeningDirection}");
        Line(bindingSet, Resource.Id.dealDetails_closingDirection, SymbolCard, c => $"{MobileStrings.DealDetails_ClosingDirection}: {c.ClosingDirection}", c => c.IsClosingDirectionVisible);

        Title(Resource.Id.dealDetails_volumeCardTitle, MobileStrings.Volume);
        Line(bindingSet, Resource.Id.dealDetails_requestedSize, VolumeCard, c => $"{c.RequestedSizeTitle}: {c.RequestedSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_openingSize, VolumeCard, c => $"{c.OpeningSizeTitle}: {c.OpeningSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_filledSize, VolumeCard, c => $"{c.FilledSizeTitle}: {c.FilledSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_usdVolume, VolumeCard, c => $"{MobileStrings.DealDetails_ClosingUSDVolume}: {c.ClosingUsdVolume}", c => c.AreUsdVolumesVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientBuys, VolumeCard, c => $"{MobileStrings.Buy}: {c.ClientBuysVolume}", c => c.AreBuySellFieldsVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientSells, VolumeCard, c => $"{MobileStrings.Sell}: {c.ClientSellsVolume}", c => c.AreBuySellFieldsVisible);

        Title(Resource.Id.dealDetails_priceCardTitle, MobileStrings.Price);
        Line(bindingSet, Resource.Id.dealDetails_entryPrice, PriceCard, c => $"{MobileStrings.EntryPrice}: {c.EntryPrice}", c => c.IsEntryPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_openingPrice, PriceCard, c => $"{MobileStrings.OpeningPrice}: {c.OpeningPrice}", c => c.IsOpeningPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingPrice, PriceCard, c => $"{MobileStrings.ClosingPrice}: {c.ClosingPrice}", c => c.IsClosingPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_spotPrice, PriceCard, c => $"{MobileStrings.SpotPrice}: {c.SpotPrice}", c => c.IsSpotPriceVisible);

        Title(Resource.Id.dealDetails_infoCardTitle, MobileStrings.Info);
        // Info lines show the view model's text as it is, with no label in front, unlike most
        // lines of the other cards.
        Line(bindingSet, Resource.Id.dealDetails_dealId, InfoCard, c => c.DealID);
        Line(bindingSet, Resource.Id.dealDetails_status, InfoCard, c => c.StatusString);
        Line(bindingSet, Resource.Id.dealDetails_requestingOrder, InfoCard, c => c.RequestingOrder, c => c.IsRequestingOrderVisible);
        Line(bindingSet, Resource.Id.dealDetails_resultingPosition, InfoCard, c => c.ResultingPosition);
        Line(bindingSet, Resource.Id.dealDetails_positionImpact, InfoCard, c => c.PositionImpact, c => c.IsPositionImpactVisible);
        Line(bindingSet, Resource.Id.dealDetails_channel, InfoCard, c => c.Channel, c => c.IsChannelVisible);
        // Label and comment share one flag, so they are shown or hidden together.
        Line(bindingSet, Resource.Id.dealDetails_label, InfoCard, c => c.Label, c => c.AreLabelAndCommentVisible);
        Line(bindingSet, Resource.Id.dealDetails_comment, InfoCard, c => $"{MobileStrings.Comment}: {c.Comment}", c => c.AreLabelAndCommentVisible);

        Title(Resource.Id.dealDetails_timeCardTitle, MobileStrings.Date);
        Line(bindingSet, Resource.Id.dealDetails_openingTime, TimeCard, c => $"{MobileStrings.Opening}: {c.OpeningTime}");
        Line(bindingSet, Resource.Id.dealDetails_matchingTime, TimeCard, c => c.MatchingTime, c => c.IsMatchingTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_executionTime, TimeCard, c => c.ExecutionTime, c => c.IsExecutionTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingTime, TimeCard, c => $"{MobileStrings.Closing}: {c.ClosingTime}", c => c.IsClosingTimeVisible);

        // This card's title is the fees string. Gross and net profit below have no visibility
        // test, so they show whenever the card exists.
        Title(Resource.Id.dealDetails_resultsCardTitle, MobileStrings.Fees);
        Line(bindingSet, Resource.Id.dealDetails_swaps, ResultsCard, c => $"{c.RealizedSwapsTitle}: {c.RealizedSwaps}", c => c.AreSwapsVisible);
        Line(bindingSet, Resource.Id.dealDetails_brokerCommission, ResultsCard, c => $"{MobileStrings.RealisedBrokerCommissionShort}: {c.RealizedBrokerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_partnerCommission, ResultsCard, c => $"{MobileStrings.RealisedPartnerCommissionShort}: {c.RealizedPartnerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_conversionFee, ResultsCard, c => $"{MobileStrings.RealisedConversionFeeShort}: {c.RealizedCurrencyConversionFee}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_copyTradingCommission, ResultsCard, c => $"{MobileStrings.RealisedCopyingCommissionShort}: {c.RealizedCopyTradingCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_grossProfit, ResultsCard, c => $"{MobileStrings.RealisedGrossPnLShort}: {c.GrossRealizedPnL}");
        Line(bindingSet, Resource.Id.dealDetails_netProfit, ResultsCard, c => $"{MobileStrings.RealisedNetPnLShort}: {c.NetRealizedPnL}");
    }

    /// <summary>
    /// Sets a card title once; titles are not bound and do not change after this.
    /// </summary>
    private void Title(int id, string title) => FindViewById<TextView>(id).Text = title;

    /// <summary>
    /// One line of a card: its text while the card is there and shows the line, else gone.
    /// </summary>
    private void Line<TCard>(BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet, int id,
                             Expression<Func<TViewModel, TCard>> card, Func<TCard, string> text, Func<TCard, bool> isVisible = null)
        where TCard : class
    {
        // The card expression is the binding source, so this callback receives the whole card view
        // model on each change and recomputes the line from it.
        bindingSet.BindOneWay(FindViewById<TextView>(id), (v, c) =>
        {
            // A null card hides every line of that card, and a missing isVisible counts as shown.
            // For example, the symbol name line is visible whenever its card exists.
            var shown = c != null && (isVisible?.Invoke(c) ?? true);
            // The text is cleared as well as hidden, so no stale value stays in the view.
            v.Text = shown ? text(c) : string.Empty;
            v.Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
        }, card);
    }
}
