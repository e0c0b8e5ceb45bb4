/*
 * Base for a single price-line level view. It inflates its layout and exposes the PriceLineView
 * inside it. During styling it gives that line a transparent color, the default pixel width and a
 * fixed third argument. Subclasses add the data bindings.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    public class TradingCentralLineLevelViewBase : BindableConstraintView<TradingCentralLineLevelViewBase, TradingCentralLevelWrapperViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.trading_central_line_level_view;

        public TradingCentralLineLevelViewBase(Context context) : base(context) { }

        public TradingCentralLineLevelViewBase(Context context, IAttributeSet attributeSet) : base(context, attributeSet) { }

        /// <summary>
        /// Looked up by id on every access rather than cached.
        /// </summary>
        protected PriceLineView LineView => FindViewById<PriceLineView>(Resource.Id.lineView);

        protected override void ApplyStyles()
        {
            base.ApplyStyles();
            var lineWidth = DefaultLineWidthProvider.GetDefaultLineWidthInPixels();
            // Transparent is only the starting color, because both shown subclasses bind Color
            // from the level view model afterwards.
            LineView.LineParameters = new LineParameters(Color.Transparent, lineWidth, 6);
        }
    }
}
