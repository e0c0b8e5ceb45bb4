/*
 * Pivot variant of the line level view. It binds the line's price, color, background color and
 * panel context from the wrapper and its level view model. On top of the base style, it draws the
 * line's text in white.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    public class TradingCentralPivotTradingCentralLineLevelView : TradingCentralLineLevelViewBase
    {
        public TradingCentralPivotTradingCentralLineLevelView(Context context) : base(context) { }

        public TradingCentralPivotTradingCentralLineLevelView(Context context, IAttributeSet attributeSet) : base(context, attributeSet) { }

        protected override void CreateBindings(BindingDescriptionSet<TradingCentralLineLevelViewBase, TradingCentralLevelWrapperViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Color and BackgroundColor both come from the same LevelColor, through a plain
            // converter and a nullable converter, each built with this view. The panel context
            // uses the nullify-on-dispose binding form.
            bindingSet
                .BindOneWay(LineView, (v, value) => v.Price = value, vm => vm.TradingCentralLevelViewModel.Price)
                .BindProperty(LineView, v => v.Color, vm => vm.TradingCentralLevelViewModel.LevelColor, new TargetLevelLineColorConverter(this))
                .BindProperty(LineView, v => v.BackgroundColor, vm => vm.TradingCentralLevelViewModel.LevelColor, new TargetLevelLineNullableColorConverter(this))
                .BindOneWayNullifyOnDispose(LineView, (v, value) => v.PanelContext = value, vm => vm.PanelContext);
        }

        protected override void ApplyStyles()
        {
            base.ApplyStyles();
            // Set after base styling, so it is layered on top of the line parameters applied
            // there.
            LineView.FontColor = Color.White;
        }
    }
}
