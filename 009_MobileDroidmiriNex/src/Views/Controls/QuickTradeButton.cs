/*
 * Draws a quick buy or sell button: a price, a side caption and a trend arrow over a custom
 * stepped background shape. The constructor inflates the layout. A subclass then sets TradeSide,
 * which mirrors positions and the caption for buy or sell. The background drawables need the
 * measured size of the clickable view, so they are built on its first layout change. After that,
 * changes to Enabled, TrendDirection, ShowMarketSentiments and Quote each repaint only what they
 * affect. Clicks and touches on the inner clickable view are forwarded so listeners on the button
 * itself receive them.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public abstract partial class QuickTradeButton : FrameLayout, IEnableControl, ICustomTouchEvent
    {
        private const int LayoutResource = Resource.Layout.view_quick_trade_button;
        /// <summary>
        /// Horizontal bias values for the trend arrow inside the constraint layout. 0.23 puts it
        /// toward the left and 0.77 toward the right.
        /// </summary>
        private const float ImageLeftBias = 0.23f;
        private const float ImageRightBias = 0.77f;

        private readonly TradeSide _tradeSide;

        /// <summary>
        /// Drawables and colors built once by InitializeBackground. Until then the drawables are
        /// null and the colors are default values.
        /// </summary>
        private LayerDrawable? _backgroundDisabled;
        private bool _backgroundInitialized;
        private LayerDrawable? _backgroundStatic;
        private LayerDrawable? _backgroundTrendDown;
        private LayerDrawable? _backgroundTrendUp;
        /// <summary>
        /// The right-to-left answer, cached per instance on first read.
        /// </summary>
        private bool? _isRightToLeftLanguage;
        /// <summary>
        /// The background outline shared by every background drawable. It is created from the
        /// clickable view's size and disposed on detach.
        /// </summary>
        private Path? _path;
        private Quote? _quote;
        private bool _showMarketSentiments;
        private Color _textDisabledColor;
        private Color _textTrendDownColor;
        private Color _textTrendUpColor;
        private TrendDirection _trendDirection;


        protected QuickTradeButton(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            // The layout is inflated into this view before anything else, because the TradeSide
            // init accessor in a subclass constructor reaches its child views right after this
            // constructor returns.
            LayoutInflater.From(context).NotNull()
                          .Inflate(LayoutResource, this, true);

            // Width and Height are zero until layout, so background creation waits for the first
            // layout change of the clickable view.
            ClickableView.LayoutChange += TradeButtonOnLayoutChange;
        }

        protected abstract int StaticColor { get; }

        public bool ShowMarketSentiments
        {
            get => _showMarketSentiments;
            // Ignores a repeated value. Otherwise it switches between the static sentiment
            // background and the trend-colored one.
            set
            {
                if (_showMarketSentiments == value)
                {
                    return;
                }

                _showMarketSentiments = value;
                UpdateBackground();
            }
        }

        private bool IsRightToLeftLanguage
            => _isRightToLeftLanguage ??= DroidInfrastructureServices.DroidCachedCultureUIThreadService.IsRightToLeftLayout;

        public TrendDirection TrendDirection
        {
            get => _trendDirection;
            // Unlike ShowMarketSentiments, this repaints on every set, even when the value is
            // unchanged.
            set
            {
                _trendDirection = value;
                OnTrendDirectionChanged();
            }
        }

        protected TradeSide TradeSide
        {
            get => _tradeSide;
            // An init accessor, so it can only be set during construction, which is where the
            // subclasses set it.
            init
            {
                _tradeSide = value;
                OnTradeSideChanged();
            }
        }

        public Quote? Quote
        {
            get => _quote;
            set
            {
                // Skips the reformat when the new quote equals the current one.
                if (Quote.Equals(value))
                {
                    return;
                }

                _quote = value;
                OnQuoteChanged();
            }
        }

        /// <summary>
        /// Subscribers are attached straight to the inner clickable view, because that view, not
        /// this frame, receives the touches.
        /// </summary>
        public event EventHandler<TouchEventArgs>? CustomTouch
        {
            add => ClickableView.Touch += value;
            remove => ClickableView.Touch -= value;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            // Applies the base state first, then mirrors it onto the clickable view and repaints
            // text, arrow and background.
            set
            {
                base.Enabled = value;
                OnEnabledChanged();
            }
        }


        private void AdjustControlsPosition()
        {
            bool isBuyButton = TradeSide == TradeSide.Buy;

            AdjustTradeSideConstraintLayoutParameters(isBuyButton);
            AdjustTrendDirectionImageConstraintLayoutParameters(isBuyButton);
            PriceTextView.Gravity = isBuyButton
                ? GravityFlags.CenterVertical | GravityFlags.Left
                : GravityFlags.CenterVertical | GravityFlags.Right;
        }

        /// <summary>
        /// Picks the arrow bias from language direction and side. Left-to-right: buy 0.77, sell
        /// 0.23. Right-to-left: buy 0.23, sell 0.77. So the arrow sits on opposite sides for the
        /// two buttons and flips in right-to-left layouts.
        /// </summary>
        private void AdjustTrendDirectionImageConstraintLayoutParameters(bool isBuyButton)
        {
            ((ConstraintLayout.LayoutParams?)TrendDirectionImageView.LayoutParameters).NotNull().HorizontalBias = IsRightToLeftLanguage
                ? isBuyButton
                    ? ImageLeftBias
                    : ImageRightBias
                : isBuyButton
                    ? ImageRightBias
                    : ImageLeftBias;

            TradeSideTextView.RequestLayout();
        }

        /// <summary>
        /// Anchors the caption to the guideline: buy on the guideline's right, sell on its left.
        /// The other edge is constrained to the parent, which is id 0.
        /// </summary>
        private void AdjustTradeSideConstraintLayoutParameters(bool isBuyButton)
        {
            ConstraintLayout.LayoutParams? layoutParams = (ConstraintLayout.LayoutParams?)TradeSideTextView.LayoutParameters;

            if (isBuyButton)
            {
                layoutParams.NotNull().LeftToRight = Resource.Id.ctraderGuideline;
                layoutParams!.RightToRight = 0;
            }
            else
            {
                layoutParams.NotNull().RightToLeft = Resource.Id.ctraderGuideline;
                layoutParams!.LeftToLeft = 0;
            }

            TradeSideTextView.RequestLayout();
        }

        /// <summary>
        /// Runs its body only once, on the first layout change, when the clickable view has a real
        /// size. Later layout changes return at once.
        /// </summary>
        private void TradeButtonOnLayoutChange(object sender, LayoutChangeEventArgs layoutChangeEventArgs)
        {
            if (_backgroundInitialized)
            {
                return;
            }

            InitializeBackground();
            UpdateBackground();
            SetTextAndTriangleColors(Enabled);
        }

        private void InitializeBackground()
        {
            // The buy button mirrors the clickable view horizontally, so the same path draws its
            // tall part on the opposite side from the sell button.
            if (TradeSide == TradeSide.Buy)
            {
                ClickableView.ScaleX = -1;
            }

            InitializePath();

            // Trend up uses blue and trend down uses magenta for both buttons. The static
            // background uses the subclass's StaticColor.
            _backgroundTrendUp = CreateBackgroundDrawable(this.GetMaterialColor(Resource.Color.material_ctrader_blue));
            _backgroundTrendDown = CreateBackgroundDrawable(this.GetMaterialColor(Resource.Color.material_ctrader_magenta));
            _backgroundDisabled = CreateBackgroundDrawable(ButtonColor.GetDisabledButtonBackgroundColor(this));
            _textTrendUpColor = this.GetMaterialColor(Resource.Color.material_ctrader_text_blue);
            _textTrendDownColor = this.GetMaterialColor(Resource.Color.material_ctrader_text_magenta);
            _textDisabledColor = ButtonColor.GetDisabledButtonTextBackgroundColor(this);
            _backgroundStatic = CreateBackgroundDrawable(this.GetMaterialColor(StaticColor));

            // Set last so the layout handler skips all later layout changes.
            _backgroundInitialized = true;
        }

        private void UpdateBackground()
        {
            // Before InitializeBackground has run, both choices are null, so the clickable view
            // has no background until the first layout change.
            ClickableView.Background = Enabled ? GetButtonPositiveOrNegativeColor() : _backgroundDisabled;
        }

        private Color GetTextColor(bool enabled)
        {
            if (!enabled)
            {
                return _textDisabledColor;
            }

            return TrendDirection == TrendDirection.Down ? _textTrendDownColor : _textTrendUpColor;
        }

        /// <summary>
        /// Sentiment mode overrides the trend colors. Otherwise Down gives magenta, and both Up and
        /// Unknown give blue.
        /// </summary>
        private LayerDrawable? GetButtonPositiveOrNegativeColor()
        {
            if (ShowMarketSentiments)
            {
                return _backgroundStatic;
            }

            return TrendDirection == TrendDirection.Down ? _backgroundTrendDown : _backgroundTrendUp;
        }

        private LayerDrawable CreateBackgroundDrawable(Color color)
        {
            ShapeDrawable shapeDrawable = CreateBackgroundShapeDrawable(color);

            return CreateLayerDrawable(shapeDrawable);
        }

        /// <summary>
        /// The PathShape uses the view's own width and height as its standard size, so the path
        /// coordinates map one to one onto pixels. The corner effect rounds every vertex with a 4dp
        /// radius.
        /// </summary>
        private ShapeDrawable CreateBackgroundShapeDrawable(Color color)
        {
            int width = ClickableView.Width;
            int height = ClickableView.Height;
            int cornerRadius = 4.DpToPx();

            ShapeDrawable shapeDrawable = new ShapeDrawable(new PathShape(_path, width, height));

            shapeDrawable.Paint.SetPathEffect(new CornerPathEffect(cornerRadius));
            shapeDrawable.Paint.Color = color;
            shapeDrawable.Paint.SetStyle(Paint.Style.Fill);

            return shapeDrawable;
        }

        /// <summary>
        /// Traces a stepped outline. The top edge runs across half the width minus 2dp, drops to
        /// 60dp down, runs across to the full width, then goes down and back to the left side.
        /// Example: with width 300px and 2dp equal to 4px, the first step is at x = 146. The
        /// shape's tall narrow part is the left half, which the buy button mirrors.
        /// </summary>
        private void InitializePath()
        {
            int width = ClickableView.Width;
            int height = ClickableView.Height;

            _path = new Path();
            _path.MoveTo(0, 0);
            float textAreaWidth = width / 2f - 2.DpToPx();
            int trianglePoint = 60.DpToPx();
            _path.LineTo(textAreaWidth, 0);
            _path.LineTo(textAreaWidth, trianglePoint);
            _path.LineTo(width, trianglePoint);
            _path.LineTo(width, height);
            _path.LineTo(0, height);
            _path.Close();
        }

        private void OnEnabledChanged()
        {
            bool enabled = Enabled;
            ClickableView.Enabled = enabled;
            SetTextAndTriangleColors(enabled);
            UpdateBackground();
        }

        /// <summary>
        /// One color is shared by the price, the caption and the arrow tint: the disabled color,
        /// else magenta text for Down and blue text otherwise.
        /// </summary>
        private void SetTextAndTriangleColors(bool enabled)
        {
            Color textColor = GetTextColor(enabled);

            PriceTextView.SetTextColor(textColor);
            TradeSideTextView.SetTextColor(textColor);
            TrendDirectionImageView.SetTint(textColor);
        }

        private void OnTrendDirectionChanged()
        {
            UpdateBackground();
            SetTextAndTriangleColors(Enabled);
            UpdateTrendDirectionImageView();
        }

        /// <summary>
        /// Unknown hides the arrow. Any other value shows it, with the up icon only for Up and the
        /// down icon for everything else.
        /// </summary>
        private void UpdateTrendDirectionImageView()
        {
            TrendDirectionImageView.Visibility = TrendDirection == TrendDirection.Unknown
                ? ViewStates.Gone
                : ViewStates.Visible;

            TrendDirectionImageView.SetImageResource(TrendDirection == TrendDirection.Up
                ? Resource.Drawable.ic_trend_up
                : Resource.Drawable.ic_trend_down);
        }

        private void OnQuoteChanged()
        {
            PriceTextView.TextFormatted = QuickTradeModeQuoteToFormattedStringConverter.Instance.Convert(Quote);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            ClickableView.Click += OnTradeButtonClick;
        }

        /// <summary>
        /// Re-raises the inner view's click as a click on this button, so click listeners set on
        /// the control itself fire.
        /// </summary>
        private void OnTradeButtonClick(object sender, EventArgs eventArgs)
        {
            PerformClick();
        }

        private void OnTradeSideChanged()
        {
            AdjustControlsPosition();
            UpdateTradeSideText();
        }

        public void UpdateTradeSideText()
        {
            string tradeSideText = TradeSide == TradeSide.Buy
                ? Mobile.LocalizedStrings.MobileStrings.Buy
                : Mobile.LocalizedStrings.MobileStrings.Sell;

            TradeSideTextView.Text = MakeTextLengthEqualToMaximumTitleTextLengthForTitlesScaleSync(tradeSideText);
        }

        /// <summary>
        /// Pads the caption with figure spaces so the Buy and Sell captions get similar widths for
        /// text scaling. The shortfall is rounded down to even and split between both sides.
        /// Example: with a longest caption of 6 and a 2-letter title, 4 spaces are added: append,
        /// prepend, append, prepend, giving 2 on each side. A shortfall of 1 adds nothing.
        /// </summary>
        private static string MakeTextLengthEqualToMaximumTitleTextLengthForTitlesScaleSync(string titleText)
        {
            int maximumTitleTextLength = Math.Max(LocalizedStrings.MobileStrings.Buy.Length, LocalizedStrings.MobileStrings.Sell.Length);
            int numberOfSymbolsToAdd = maximumTitleTextLength - titleText.Length;

            // Make it even for correct synchronization with other titles
            if (numberOfSymbolsToAdd % 2 != 0)
            {
                numberOfSymbolsToAdd--;
            }

            for (int i = 0; i < numberOfSymbolsToAdd; i++)
            {
                // For FigureSpace https://en.wikipedia.org/wiki/Figure_space
                int letterWidthEqualForAllLetters = 0x2007;

                // Append one letter
                if (i % 2 == 0)
                {
                    titleText += char.ConvertFromUtf32(letterWidthEqualForAllLetters);
                }
                // Prepend one letter
                else
                {
                    titleText = char.ConvertFromUtf32(letterWidthEqualForAllLetters) + titleText;
                }
            }

            return titleText;
        }
        
        /// <summary>
        /// Removes both handlers and frees the path. The constructor added the layout handler, so
        /// reattaching does not add it again.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            ClickableView.Click -= OnTradeButtonClick;
            ClickableView.LayoutChange -= TradeButtonOnLayoutChange;
            _path?.Dispose();

            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Each of these looks the view up again on every access, and none of them caches the
        /// result.
        /// </summary>
        private View ClickableView => FindViewById<View>(Resource.Id.clickableView);

        private ImageView TrendDirectionImageView
            => FindViewById<ImageView>(Resource.Id.trendDirectionImageView);

        private TextView TradeSideTextView => FindViewById<TextView>(Resource.Id.actionTextView);

        private TextView PriceTextView => FindViewById<TextView>(Resource.Id.priceTextView);
    }
}
