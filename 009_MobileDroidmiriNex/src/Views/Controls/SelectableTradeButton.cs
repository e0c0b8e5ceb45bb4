/*
 * A selectable buy or sell button with an optional spot price. Once an enabled button is tapped,
 * it stays selected and raises IsSelectedChanged. Subclasses fix the trade side and whether the
 * price shows. The base constructor reads both, so the overrides must not depend on subclass
 * fields. UpdateInternalButton restyles the text, fill and stroke from IsSelected and Enabled. It
 * runs on attach, on each selection change and on each Enabled change. The click handler is
 * attached only while the view is in a window.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.Button;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Localization;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public abstract class SelectableTradeButton: FrameLayout, IEnableControl
    {
        private const int LayoutId = Resource.Layout.view_selectable_trade_button;
        
        private bool _isSelected;

        private Quote? _quote;
        
        public event EventHandler IsSelectedChanged;
        
        protected abstract TradeSide TradeSide { get; }
        
        protected abstract bool HasPrice { get; }

        /// <summary>
        /// Calls the abstract HasPrice and TradeSide overrides while the subclass constructor has
        /// not yet run. The subclasses return constants, so this works.
        /// </summary>
        protected SelectableTradeButton(Context context, IAttributeSet? attrs) : base(context, attrs) 
        {
            LayoutInflater.From(context).Inflate(LayoutId, this, true);
            CurrentSpotPriceTextView.Visibility = HasPrice ? ViewStates.Visible : ViewStates.Gone;
            TradeSideTextView.Text = TradeSideLocalizationService.ToLocalizedString(TradeSide); 
            _isSelected = false;
        }

        public bool IsSelected
        {
            get => _isSelected;
            // Ignores repeated values, so IsSelectedChanged fires only on a real change, after the
            // button has been restyled.
            set
            {
                if (IsSelected.Equals(value))
                {
                    return;
                }

                _isSelected = value;
                UpdateInternalButton();
                IsSelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Quote? Quote
        {
            get => _quote;
            set
            {
                if (Quote.Equals(value))
                {
                    return;
                }

                _quote = value;
                OnQuoteChanged();
            }
        }
        
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                OnEnabledChanged();
            }
        }
        
        private MaterialButton InternalButton
            => FindViewById<MaterialButton>(Resource.Id.sellBuyButton);
        
        private TextView CurrentSpotPriceTextView
            => FindViewById<TextView>(Resource.Id.currentSpotPriceTextView);
        
        private TextView TradeSideTextView
            => FindViewById<TextView>(Resource.Id.tradeSideTextView);

        /// <summary>
        /// Text uses the side's appearance when selected or enabled. A selected button has a
        /// transparent fill and a blue (buy) or magenta (sell) outline. An unselected one has the
        /// disabled fill and no visible outline.
        /// </summary>
        private void UpdateInternalButton()
        {
            SetTextViewsTheme(TradeSideToTextColorConverter.ConvertStatic(TradeSide, IsSelected || Enabled));
            InternalButton.NotNull()
                .SetBackgroundColor(IsSelected ? Color.Transparent : ButtonColor.GetDisabledButtonBackgroundColor(this));
            InternalButton.StrokeColor = IsSelected
                ? ColorStateList.ValueOf(this.GetMaterialColor(TradeSide == TradeSide.Buy
                    ? Resource.Color.material_ctrader_blue
                    : Resource.Color.material_ctrader_magenta))
                : ColorStateList.ValueOf(Color.Transparent);
        }

        /// <summary>
        /// Clicks only ever select. No path in this class sets IsSelected back to false.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            if (Enabled)
            {
                IsSelected = true;
            }
        }

        private void OnEnabledChanged()
        {
            InternalButton.Enabled = Enabled;
            UpdateInternalButton();                
        }

        private void SetTextViewsTheme(int resId)
        {
            CurrentSpotPriceTextView.SetTextAppearanceCompat(Context, resId);
            TradeSideTextView.SetTextAppearanceCompat(Context, resId);
        }

        private void OnQuoteChanged()
        {
            // The formatted quote is set as spannable text so any styling spans from the converter
            // are kept.
            CurrentSpotPriceTextView.SetText(QuoteToFormattedStringConverter.Instance.Convert(Quote), TextView.BufferType.Spannable);
        }
        
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Restyles on attach so the look matches the current state before any click.
            UpdateInternalButton();
            InternalButton.Click += OnClick;
        }

        protected override void OnDetachedFromWindow()
        {
            InternalButton.Click -= OnClick;
            
            base.OnDetachedFromWindow();
        }
    }
}
