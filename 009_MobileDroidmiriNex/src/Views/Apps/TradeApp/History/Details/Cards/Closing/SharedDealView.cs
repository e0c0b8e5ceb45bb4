/*
 * Builds the shareable card for a closed deal and renders it into one bitmap. FillViewWithValues
 * copies the view model into the header, the broker block, the QR code, six parameter cells and
 * the chart. The chart only receives its inputs here and draws itself later. AdjustTextSizes evens
 * out the font sizes of the value labels. DrawOnCanvas renders the chart container on its own,
 * hides it, renders the rest of the card and pastes the chart back in. The view therefore has to
 * be laid out before DrawOnCanvas is called.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Google.Android.Material.ImageView;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing.Chart;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Infrastructure;
using static Mobile.Infrastructure.CommonInfrastructureServices;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using System;
using System.Linq;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing
{
    public class SharedDealView : FrameLayout
    {
        /// <summary>
        /// Applied, in pixels, to both the axis labels and the balloons in FillChart.
        /// </summary>
        private const int AxisAndBalloonsTextSizeInPixels = 30;

        /// <summary>
        /// Description labels are sized relative to the smallest value label. For example, 36 px
        /// gives 23.4 px.
        /// </summary>
        private const float DescriptionLabelsTextSizeRatio = 0.65f;

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SharedDealView));

        public SharedDealView(Context context) : base(context)
        {
            LayoutInflater.From(context)?.Inflate(Resource.Layout.SharedDealView, this, true);
        }

        /// <summary>
        /// Each private property below runs FindViewById on every access and nothing is cached. The
        /// '!' assumes the inflated layout contains the id.
        /// </summary>
        private TextView SymbolNameLabel => FindViewById<TextView>(Resource.Id.lblSymbolName)!;

        private TextView SymbolDescriptionLabel => FindViewById<TextView>(Resource.Id.lblSymbolDescription)!;

        private View TitleBackgroundView => FindViewById<View>(Resource.Id.viewHeadContentContainer)!;

        private SharedDealOneParameterWithIconView NetPnl => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.pnl)!;

        private SharedDealOneParameterWithIconView Pips => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.pips)!;

        private SharedDealOneParameterWithIconView Duration => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.duration)!;

        private SharedDealOneParameterWithIconView Fees => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.fees)!;

        private SharedDealOneParameterWithIconView TradingDirection => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.openDirection)!;

        private SharedDealOneParameterWithIconView Volume => FindViewById<SharedDealOneParameterWithIconView>(Resource.Id.volume)!;

        private TextView BrokerNameTextView => FindViewById<TextView>(Resource.Id.lblBroker)!;

        private TextView BrokerLinkTextView => FindViewById<TextView>(Resource.Id.lblLinkBroker)!;

        private ImageView QrCodeImage => FindViewById<ImageView>(Resource.Id.imgQr)!;

        private ImageView BrokerLogoImage => FindViewById<ImageView>(Resource.Id.imgBroker)!;

        private ImageView CrossBrokerLogoImage => FindViewById<ImageView>(Resource.Id.imgBrokerCross)!;

        private ImageView CrossBrokerTextViewBackgroundImage => FindViewById<ImageView>(Resource.Id.imgBrokerCrossTextViewBackground)!;

        private TextView CrossBrokerTextView => FindViewById<TextView>(Resource.Id.txtBrokerCross)!;

        private ClosingDealChart Chart => FindViewById<ClosingDealChart>(Resource.Id.chart)!;

        private ClosingDealChartBalloons ClosingDealChartBalloons => FindViewById<ClosingDealChartBalloons>(Resource.Id.balloonsContainer)!;

        private ClosingDealDateTimeLineView ChartXAxis => FindViewById<ClosingDealDateTimeLineView>(Resource.Id.infoDateTime)!;

        private TextView TimeFrame => FindViewById<TextView>(Resource.Id.lblTimeFrame)!;

        private View ChartContainer => FindViewById<View>(Resource.Id.linear_chart_container)!;

        private View CrossBrokerLogoImageContainer => FindViewById<View>(Resource.Id.linear_broker_container)!;

        /// <summary>
        /// FillChart goes last. It assigns Chart.IsDataLoaded before the other chart inputs, which
        /// works only because the redraw that the setter requests runs after this method returns.
        /// </summary>
        public void FillViewWithValues(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            FillQrCode(viewModel);
            FillTitle(viewModel);
            FillBrokerLogo(viewModel);
            FillDealParameters(viewModel);
            FillChart(viewModel);
        }

        public void AdjustTextSizes()
        {
            TextView[] labels = { NetPnl.ValueLabel, Fees.ValueLabel, Pips.ValueLabel, TradingDirection.ValueLabel, Duration.ValueLabel, Volume.ValueLabel };

            // The smallest current size among the six value labels becomes the shared target.
            // Sizes of 40, 36 and 38 px give 36.
            int smallestSize = labels.Select(tv => tv.TextSize).Min().ToInt();

            // Every value label may autosize only between smallest-1 and smallest px in 1 px
            // steps. With 36, that is 35 to 36 px, so labels differ by at most one pixel.
            labels.ForEach(tv => TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(tv, smallestSize - 1, smallestSize, 1, (int)ComplexUnitType.Px));

            float descriptionLabelsTextSize = DescriptionLabelsTextSizeRatio * smallestSize;

            // Only the three cells that show a currency or unit get the scaled size. The other
            // description labels keep their layout size.
            new[] { NetPnl.DescriptionLabel, Fees.DescriptionLabel, Volume.DescriptionLabel }.ForEach(tv =>
            {
                tv.SetTextSize(ComplexUnitType.Px, descriptionLabelsTextSize);
            });
        }

        private void FillQrCode(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            // An empty deeplink leaves the QR image as it is and only logs the error.
            if (!string.IsNullOrEmpty(viewModel.DeeplinkToShare))
            {
                // The bitmap below is 230×230 ARGB_8888, so the returned buffer must hold at least
                // 230*230*4 = 211,600 bytes for CopyPixelsFromBuffer to fill it.
                var pixels = CommonInfrastructureServices.QrCodeGenerator.Generate(viewModel.DeeplinkToShare, 230, 230);

                var bitmap = Bitmap.CreateBitmap(230, 230, Bitmap.Config.Argb8888)!;
                bitmap.CopyPixelsFromBuffer(Java.Nio.ByteBuffer.Wrap(pixels));

                QrCodeImage.SetImageBitmap(bitmap);
            }
            else
            {
                _logger.DevError("Failed to generate QR code for deal sharing");
            }
        }

        private void FillTitle(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            SymbolNameLabel.Text = viewModel.SymbolName;
            SymbolDescriptionLabel.Text = viewModel.SymbolDescription;
            // The header background comes from the trade-side colour mapping. The text colour is
            // picked separately: one resource for Buy and another for any other side.
            TitleBackgroundView.SetBackgroundColor(this.GetMaterialColor(viewModel.TradeSide.ToColorPositiveOrNegativeId()));
            var titleTextColor = this.GetMaterialColor(viewModel.TradeSide == Domain.Traders.TradeSide.Buy ? Resource.Color.mtrlAzul_always : Resource.Color.mtrlVermello_always);
            SymbolNameLabel.SetTextColor(titleTextColor);
            SymbolDescriptionLabel.SetTextColor(titleTextColor);
        }

        private void FillBrokerLogo(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            var brokerLogo = viewModel.BrokerTitleViewModel.BrokerLogoViewModel;

            BrokerNameTextView.Text = viewModel.BrokerTitleViewModel.BrokerName;
            BrokerLinkTextView.Text = viewModel.BrokerTitleViewModel.BrokerPlatformLink;

            // BrokerLogoImage and the cross-logo container take opposite visibilities from the
            // same IsVisible flag.
            BrokerLogoImage.Visibility = brokerLogo.IsVisible.ToInvertedViewState();
            CrossBrokerLogoImageContainer.Visibility = brokerLogo.IsVisible.ToViewState();
            // A platform bitmap logo is shown directly. Any other wrapper falls back to the broker
            // title's first letter on a background tinted with the logo's Argb colour.
            if (brokerLogo.PlatformImageWrapper is DroidBitmapBrokerLogo androidBrokerLogo)
            {
                CrossBrokerLogoImage.SetImageBitmap(androidBrokerLogo.Bitmap);
                CrossBrokerLogoImage.Visibility = ViewStates.Visible;
                // Invisible rather than Gone keeps the space for the hidden element, so the
                // cross-logo container stays the same size in both branches.
                CrossBrokerTextView.Visibility = ViewStates.Invisible;
                CrossBrokerTextViewBackgroundImage.Visibility = ViewStates.Invisible;
            }
            else
            {
                CrossBrokerTextView.Text = brokerLogo.FirstLetterOfBrokerTitle;
                ImageViewCompat.SetImageTintList(CrossBrokerTextViewBackgroundImage, Android.Content.Res.ColorStateList.ValueOf(brokerLogo.Argb.ToAndroidColor()));
                CrossBrokerLogoImage.Visibility = ViewStates.Invisible;
                CrossBrokerTextView.Visibility = ViewStates.Visible;
                CrossBrokerTextViewBackgroundImage.Visibility = ViewStates.Visible;
            }
        }

        private void FillDealParameters(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            Pips.ValueLabel.Text = viewModel.Pips;
            Fees.ValueLabel.Text = viewModel.Fees;
            Volume.ValueLabel.Text = viewModel.Volume;
            // Volume is the only cell whose title comes from the view model. The other titles are
            // fixed localized strings set below.
            Volume.TitleLabel.Text = viewModel.VolumeDisplayName;
            NetPnl.ValueLabel.Text = viewModel.NetPnl;
            Duration.ValueLabel.Text = viewModel.Duration;
            TradingDirection.ValueLabel.Text = viewModel.TradingDirection;

            NetPnl.DescriptionLabel.Text = viewModel.NetPnlCurrency;
            Fees.DescriptionLabel.Text = viewModel.FeesCurrency;
            Volume.DescriptionLabel.Text = viewModel.VolumeUnit;

            Pips.TitleLabel.Text = MobileStrings.PipsAsObjective;
            Fees.TitleLabel.Text = MobileStrings.Fees;
            NetPnl.TitleLabel.Text = MobileStrings.NetPL;
            Duration.TitleLabel.Text = MobileStrings.Duration;
            TradingDirection.TitleLabel.Text = MobileStrings.Direction;

            NetPnl.IconImageView.SetImageDrawableById(Resource.Drawable.amountEarned);
            Duration.IconImageView.SetImageDrawableById(Resource.Drawable.clock);
            Fees.IconImageView.SetImageDrawableById(Resource.Drawable.feeBox);
            Volume.IconImageView.SetImageDrawableById(Resource.Drawable.wallet);
            Pips.IconImageView.SetImageDrawableById(Resource.Drawable.pips);

            // Pips and Net P&L are coloured by their sign flags through the converter. Each
            // converter is built with its own cell, which is passed as the converter's constructor
            // argument.
            Pips.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(Pips).Convert(viewModel.IsPipsPositive, default!)!);
            NetPnl.ValueLabel.SetTextColor((Color)new BoolToPositiveOrNegativeColorConverter(NetPnl).Convert(viewModel.IsNetPnlPositive, default!)!);
            // The direction icon is the drawable id that the converter returns for the trade side.
            TradingDirection.IconImageView.SetImageResource((int)TradeSideToDealImageIdConverter.Instance.Convert(viewModel.TradeSide, default!)!);
        }

        private void FillChart(IDealDetailsClosingDealMapCardViewModel viewModel)
        {
            // The axis and balloons get the same fixed pixel text size.
            ChartXAxis.TextSize = AxisAndBalloonsTextSizeInPixels;
            ClosingDealChartBalloons.TextSize = AxisAndBalloonsTextSizeInPixels;
            ClosingDealChartBalloons.NeedsManualLayout = true;

            // XAxis must be assigned before the 'Chart.XAxis!' lines below, which set the axis's
            // viewport and calculator through it.
            Chart.XAxis = ChartXAxis;
            Chart.ClosingDealChartBalloons = ClosingDealChartBalloons;
            TimeFrame.Text = viewModel.ChartViewModel.TimeFrameDisplayName;
            Chart.DealHasProfit = viewModel.ChartViewModel.DealHasProfit;
            // Setting this to true only schedules a redraw. The remaining inputs are assigned
            // before that redraw runs on the UI thread.
            Chart.IsDataLoaded = viewModel.ChartViewModel.IsDataLoaded;
            Chart.TrendBarsCount = viewModel.ChartViewModel.TrendBarsCount;
            Chart.MinMax = viewModel.ChartViewModel.MinMax;
            Chart.XAxis!.ViewPort = viewModel.ChartViewModel.ViewPort;
            Chart.XAxis.DateTimeTransformationCalculator = viewModel.ChartViewModel.DateTimeTransformationCalculator;
            Chart.TimeFrame = viewModel.ChartViewModel.TimeFrame;
            Chart.ViewPort = viewModel.ChartViewModel.ViewPort;
            Chart.UIThreadDataManager = viewModel.ChartViewModel.UIThreadDataManager;
            Chart.UserTimeOffsetService = viewModel.ChartViewModel.UserTimeOffsetService;
            Chart.DateTimeTransformationCalculator = viewModel.ChartViewModel.DateTimeTransformationCalculator;
            Chart.Points = viewModel.ChartViewModel.Points;
        }

        /// <summary>
        /// Returns null if either bitmap cannot be created. Once the chart has been captured, the
        /// chart container stays Invisible after the call.
        /// </summary>
        public Bitmap? DrawOnCanvas()
        {
            Bitmap? chartBitmap = DrawChartOnSeparateCanvas();

            if (chartBitmap == null)
            {
                return null;
            }

            // The container is hidden before the whole card is drawn, so the card's own Draw skips
            // it and only the separately captured chart bitmap appears there.
            HideChart();

            return DrawRemainingViewAndChartOnOneCanvas(chartBitmap);
        }

        private Bitmap? DrawChartOnSeparateCanvas()
        {
            // Bitmap.CreateBitmap rejects a zero width or height, so the container must already
            // have been laid out.
            Bitmap? chartBitmap = Bitmap.CreateBitmap(ChartContainer.Width, ChartContainer.Height, Bitmap.Config.Argb8888!);

            if (chartBitmap == null)
            {
                return null;
            }

            Canvas chartCanvas = new(chartBitmap);
            // Draws only the chart container and its children into the bitmap, starting at the
            // container's own origin.
            ChartContainer.Draw(chartCanvas);

            return chartBitmap;
        }

        private void HideChart()
        {
            // Invisible rather than Gone keeps the container's layout position, so the X and Y
            // used when pasting the bitmap back still match the empty space.
            ChartContainer.Visibility = ViewStates.Invisible;
        }

        private Bitmap? DrawRemainingViewAndChartOnOneCanvas(Bitmap chartBitmap)
        {
            Bitmap? remainingViewBitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888!);

            if (remainingViewBitmap == null)
            {
                return null;
            }

            Canvas remainingViewCanvas = new(remainingViewBitmap);
            // Renders the whole card at its current size, with the chart container hidden.
            Draw(remainingViewCanvas);
            // The chart bitmap is drawn at the container's X and Y, which are offsets from its
            // parent, so it fills the gap that the hidden container left.
            remainingViewCanvas.DrawBitmap(chartBitmap, ChartContainer.GetX(), ChartContainer.GetY(), new Paint());

            return remainingViewBitmap;
        }
    }
}
