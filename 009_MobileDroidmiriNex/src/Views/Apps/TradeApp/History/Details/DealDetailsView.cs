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

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;

/// <summary>
/// Details screen of a closing deal: its map card (the deal's results with their icons, its chart
/// with a line naming its bars and points, and Share, which hands the card drawn as SharedDealView
/// to the platform's share sheet), then its cards (symbol, volume, price, info, time, results and
/// fees), each a titled group of "label: value" lines; a line that its card hides is gone.
/// </summary>
public class DealDetailsView : BaseFullScreenFragment<DealDetailsViewModel>
{
    /// <summary>
    /// The width of the shared picture in pixels; its height follows from the card's content.
    /// </summary>
    private const int SharedPictureWidth = 1080;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DealDetailsView));

    protected override int LayoutId => Resource.Layout.DealDetailsView;

    private ClosingDealChart Chart => FindViewById<ClosingDealChart>(Resource.Id.dealMap_chart);

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindVisibility(ProgressBar, vm => vm.IsLoading);

        var shareButton = FindViewById<Button>(Resource.Id.dealMap_shareButton);
        shareButton.Text = MobileStrings.Share;
        shareButton.Click += (_, _) => Share(DataContext?.ClosingDealMapCardViewModel);
        bindingSet.BindOneWay(FindViewById<View>(Resource.Id.dealDetails_mapCard), (v, card) => FillMapCard(v, card), vm => vm.ClosingDealMapCardViewModel);
        bindingSet.BindOneWay(Chart, (v, _) => FillChart(DataContext?.ClosingDealMapCardViewModel?.ChartViewModel), vm => vm.ClosingDealMapCardViewModel.ChartViewModel.IsDataLoaded);

        Title(Resource.Id.dealDetails_symbolCardTitle, MobileStrings.Symbol);
        Line(bindingSet, Resource.Id.dealDetails_symbolName, vm => vm.SymbolCardViewModel, c => $"{c.SymbolNameTitle}: {c.SymbolName}");
        Line(bindingSet, Resource.Id.dealDetails_symbolDescription, vm => vm.SymbolCardViewModel, c => $"{c.SymbolDescriptionTitle}: {c.SymbolDescription}");
        Line(bindingSet, Resource.Id.dealDetails_openingDirection, vm => vm.SymbolCardViewModel, c => $"{MobileStrings.DealDetails_OpeningDirection}: {c.OpeningDirection}");
        Line(bindingSet, Resource.Id.dealDetails_closingDirection, vm => vm.SymbolCardViewModel, c => $"{MobileStrings.DealDetails_ClosingDirection}: {c.ClosingDirection}", c => c.IsClosingDirectionVisible);

        Title(Resource.Id.dealDetails_volumeCardTitle, MobileStrings.Volume);
        Line(bindingSet, Resource.Id.dealDetails_requestedSize, vm => vm.VolumeCardViewModel, c => $"{c.RequestedSizeTitle}: {c.RequestedSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_openingSize, vm => vm.VolumeCardViewModel, c => $"{c.OpeningSizeTitle}: {c.OpeningSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_filledSize, vm => vm.VolumeCardViewModel, c => $"{c.FilledSizeTitle}: {c.FilledSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_usdVolume, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.DealDetails_ClosingUSDVolume}: {c.ClosingUsdVolume}", c => c.AreUsdVolumesVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientBuys, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.Buy}: {c.ClientBuysVolume}", c => c.AreBuySellFieldsVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientSells, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.Sell}: {c.ClientSellsVolume}", c => c.AreBuySellFieldsVisible);

        Title(Resource.Id.dealDetails_priceCardTitle, MobileStrings.Price);
        Line(bindingSet, Resource.Id.dealDetails_entryPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.EntryPrice}: {c.EntryPrice}", c => c.IsEntryPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_openingPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.OpeningPrice}: {c.OpeningPrice}", c => c.IsOpeningPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.ClosingPrice}: {c.ClosingPrice}", c => c.IsClosingPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_spotPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.SpotPrice}: {c.SpotPrice}", c => c.IsSpotPriceVisible);

        Title(Resource.Id.dealDetails_infoCardTitle, MobileStrings.Info);
        Line(bindingSet, Resource.Id.dealDetails_dealId, vm => vm.InfoCardViewModel, c => c.DealID);
        Line(bindingSet, Resource.Id.dealDetails_status, vm => vm.InfoCardViewModel, c => c.StatusString);
        Line(bindingSet, Resource.Id.dealDetails_requestingOrder, vm => vm.InfoCardViewModel, c => c.RequestingOrder, c => c.IsRequestingOrderVisible);
        Line(bindingSet, Resource.Id.dealDetails_resultingPosition, vm => vm.InfoCardViewModel, c => c.ResultingPosition);
        Line(bindingSet, Resource.Id.dealDetails_positionImpact, vm => vm.InfoCardViewModel, c => c.PositionImpact, c => c.IsPositionImpactVisible);
        Line(bindingSet, Resource.Id.dealDetails_channel, vm => vm.InfoCardViewModel, c => c.Channel, c => c.IsChannelVisible);
        Line(bindingSet, Resource.Id.dealDetails_label, vm => vm.InfoCardViewModel, c => c.Label, c => c.AreLabelAndCommentVisible);
        Line(bindingSet, Resource.Id.dealDetails_comment, vm => vm.InfoCardViewModel, c => $"{MobileStrings.Comment}: {c.Comment}", c => c.AreLabelAndCommentVisible);

        Title(Resource.Id.dealDetails_timeCardTitle, MobileStrings.Date);
        Line(bindingSet, Resource.Id.dealDetails_openingTime, vm => vm.TimeCardViewModel, c => $"{MobileStrings.Opening}: {c.OpeningTime}");
        Line(bindingSet, Resource.Id.dealDetails_matchingTime, vm => vm.TimeCardViewModel, c => c.MatchingTime, c => c.IsMatchingTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_executionTime, vm => vm.TimeCardViewModel, c => c.ExecutionTime, c => c.IsExecutionTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingTime, vm => vm.TimeCardViewModel, c => $"{MobileStrings.Closing}: {c.ClosingTime}", c => c.IsClosingTimeVisible);

        Title(Resource.Id.dealDetails_resultsCardTitle, MobileStrings.Fees);
        Line(bindingSet, Resource.Id.dealDetails_swaps, vm => vm.ResultsAndFeeCardViewModel, c => $"{c.RealizedSwapsTitle}: {c.RealizedSwaps}", c => c.AreSwapsVisible);
        Line(bindingSet, Resource.Id.dealDetails_brokerCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedBrokerCommissionShort}: {c.RealizedBrokerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_partnerCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedPartnerCommissionShort}: {c.RealizedPartnerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_conversionFee, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedConversionFeeShort}: {c.RealizedCurrencyConversionFee}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_copyTradingCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedCopyingCommissionShort}: {c.RealizedCopyTradingCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_grossProfit, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedGrossPnLShort}: {c.GrossRealizedPnL}");
        Line(bindingSet, Resource.Id.dealDetails_netProfit, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedNetPnLShort}: {c.NetRealizedPnL}");
    }

    private void FillMapCard(View card, IDealDetailsClosingDealMapCardViewModel? viewModel)
    {
        card.Visibility = viewModel == null ? ViewStates.Gone : ViewStates.Visible;
        if (viewModel == null)
            return;

        FindViewById<TextView>(Resource.Id.dealMap_symbolName).Text = viewModel.SymbolName;
        FindViewById<TextView>(Resource.Id.dealMap_symbolDescription).Text = viewModel.SymbolDescription;
        var pnl = Parameter(Resource.Id.dealMap_pnl, MobileStrings.NetPL, viewModel.NetPnl, viewModel.NetPnlCurrency, Resource.Drawable.amountEarned);
        pnl.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(pnl).Convert(viewModel.IsNetPnlPositive, default!)!);
        var pips = Parameter(Resource.Id.dealMap_pips, MobileStrings.PipsAsObjective, viewModel.Pips, string.Empty, Resource.Drawable.pips);
        pips.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(pips).Convert(viewModel.IsPipsPositive, default!)!);
        Parameter(Resource.Id.dealMap_duration, MobileStrings.Duration, viewModel.Duration, string.Empty, Resource.Drawable.clock);
        Parameter(Resource.Id.dealMap_fees, MobileStrings.Fees, viewModel.Fees, viewModel.FeesCurrency, Resource.Drawable.feeBox);
        Parameter(Resource.Id.dealMap_direction, MobileStrings.Direction, viewModel.TradingDirection, string.Empty,
            (int)TradeSideToDealImageIdConverter.Instance.Convert(viewModel.TradeSide, default!)!);
        Parameter(Resource.Id.dealMap_volume, viewModel.VolumeDisplayName, viewModel.Volume, viewModel.VolumeUnit, Resource.Drawable.wallet);
        FillChart(viewModel.ChartViewModel);
    }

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
        FindViewById<TextView>(Resource.Id.dealMap_timeFrame).Text = viewModel?.TimeFrameDisplayName;
        if (viewModel == null || !viewModel.IsDataLoaded)
        {
            summary.Text = MobileStrings.Loading;
            return;
        }

        var xAxis = FindViewById<ClosingDealDateTimeLineView>(Resource.Id.dealMap_xAxis);
        xAxis.ViewPort = viewModel.ViewPort;
        xAxis.DateTimeTransformationCalculator = viewModel.DateTimeTransformationCalculator;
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
        Chart.IsDataLoaded = true;

        var data = viewModel.UIThreadDataManager;
        var last = data.RecordCount - 1;
        string Time(DateTime utc) => viewModel.DateTimeTransformationCalculator.UtcToUserTime(utc).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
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

        var sharedDealView = new SharedDealView(Context!);
        sharedDealView.FillViewWithValues(viewModel);
        sharedDealView.Measure(View.MeasureSpec.MakeMeasureSpec(SharedPictureWidth, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        sharedDealView.Layout(0, 0, sharedDealView.MeasuredWidth, sharedDealView.MeasuredHeight);
        sharedDealView.AdjustTextSizes();
        var picture = sharedDealView.DrawOnCanvas();
        if (picture == null)
        {
            _logger.Warn("The deal's picture could not be drawn");
            return;
        }

        var path = DroidInfrastructureServices.TemporarySharedFilesService.GetTemporaryFilePath($"deal-{viewModel.SymbolName}-{DataContext?.Deal?.Id}.png");
        using (var stream = File.Create(path))
        {
            picture.Compress(Bitmap.CompressFormat.Png!, 100, stream);
        }

        _logger.Info($"Sharing the deal's picture {path} ({picture.Width}x{picture.Height}, QR code for '{viewModel.DeeplinkToShare}')");
        DroidInfrastructureServices.ShareFileService.Share(path);
    }

    private void Title(int id, string title) => FindViewById<TextView>(id).Text = title;

    /// <summary>
    /// One line of a card: its text while the card is there and shows the line, else gone.
    /// </summary>
    private void Line<TCard>(BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet, int id,
                             Expression<Func<DealDetailsViewModel, TCard>> card, Func<TCard, string> text, Func<TCard, bool> isVisible = null)
        where TCard : class
    {
        bindingSet.BindOneWay(FindViewById<TextView>(id), (v, c) =>
        {
            var shown = c != null && (isVisible?.Invoke(c) ?? true);
            v.Text = shown ? text(c) : string.Empty;
            v.Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
        }, card);
    }
}
