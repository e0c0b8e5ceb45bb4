/*
 * Shows a drawing parameter as an icon cell: the base class binds the click, icon, tint, group
 * divider and underline, and this view adds one binding that copies the view model's IsSelected
 * onto the icon's Selected state.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings
{
    public sealed class DrawingParametersSheetParameterView : DrawingParametersSheetParameterViewBase<DrawingParametersSheetParameterView, IDrawingParametersSheetParameterViewModel>
    {
        public DrawingParametersSheetParameterView(Context context, IAttributeSet attributeSet = null) : base(context, attributeSet)
        {
        }

        protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetParameterView, IDrawingParametersSheetParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Selected on the ImageView lets state-based drawables on the icon react to selection;
            // the base tint binding reads the same flag.
            bindingSet.BindOneWay(ImageView, (v, value) => v.Selected = value, vm => vm.IsSelected);
        }
    }
}
