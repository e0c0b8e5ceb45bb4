/*
 * Shows a parameter that toggles on and off. It reuses the icon cell but turns off its IsSelected
 * tint, so the icon's Selected state and tint follow ParameterChecked instead, while the underline
 * still follows IsSelected.
 */
using Android.Content;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings
{
    public sealed class DrawingParametersSheetToggleParameterView : DrawingParametersSheetParameterViewBase<DrawingParametersSheetToggleParameterView, IDrawingParametersSheetToggleParameterViewModel>
    {
        public DrawingParametersSheetToggleParameterView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        /// <summary>
        /// False stops the base tint callback; otherwise both bindings would set the icon tint and
        /// whichever fired last would win.
        /// </summary>
        protected override bool ShouldTint => false;

        protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetToggleParameterView, IDrawingParametersSheetToggleParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindOneWay(ImageView, (v, value) => v.Selected = value, vm => vm.ParameterChecked)
                      .BindOneWay(ImageView, (v, value) => v.SetTint(v.GetMaterialColor(value ? Resource.Attribute.colorOnSurface : Resource.Attribute.colorOutline)), vm => vm.ParameterChecked);
        }
    }
}
