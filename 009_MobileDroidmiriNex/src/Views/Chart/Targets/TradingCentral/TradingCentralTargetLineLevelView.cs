using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    /// <summary>
    /// The target level's line: solid, unlike the dashed plain levels, in the level colour, with the
    /// price label on the panel background.
    /// </summary>
    public class TradingCentralTargetLineLevelView : TradingCentralLineLevelViewBase
    {
        public TradingCentralTargetLineLevelView(Context context) : base(context) { }

        public TradingCentralTargetLineLevelView(Context context, IAttributeSet attributeSet) : base(context, attributeSet) { }

        protected override void CreateBindings(BindingDescriptionSet<TradingCentralLineLevelViewBase, TradingCentralLevelWrapperViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .BindOneWay(LineView, (v, value) => v.Price = value, vm => vm.TradingCentralLevelViewModel.Price)
                .BindProperty(LineView, v => v.Color, vm => vm.TradingCentralLevelViewModel.LevelColor, new TargetLevelLineColorConverter(LineView))
                .BindOneWay(LineView, (v, value) => v.BackgroundColor = value.ToAndroidColor(), vm => vm.ColorsViewModel.Configuration.Background)
                .BindOneWayNullifyOnDispose(LineView, (v, value) => v.PanelContext = value, vm => vm.PanelContext);
        }

        protected override void ApplyStyles()
        {
            base.ApplyStyles();
            LineView.LineParameters = new LineParameters(Color.Transparent, DefaultLineWidthProvider.GetDefaultLineWidthInPixels(), 0);
        }
    }
}
