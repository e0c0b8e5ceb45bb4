/*
 * Shows a drawing parameter as a text title instead of an icon. It derives from BindableView
 * directly rather than from the icon base class, so it repeats the divider and underline bindings
 * itself. A tap anywhere on the cell runs TapCommand, and selection drives both the title's
 * Selected state and the underline.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings
{
    public sealed class DrawingParametersSheetTextParameterView : BindableView<DrawingParametersSheetTextParameterView, IDrawingParametersSheetTextParameterViewModel>
    {
        public DrawingParametersSheetTextParameterView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.DrawingParametersSheetTextParameterView;

        protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetTextParameterView, IDrawingParametersSheetTextParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Click is bound to the whole cell (this), not only the title, so the entire area is
            // the tap target.
            bindingSet.BindClick(this, vm => vm.TapCommand)
                      .BindText(TitleView, vm => vm.Title)
                      .BindVisibility(StartDividerView, vm => vm.IsGroupStarter)
                      .BindOneWay(Underline, (v, value) => v.SetBackgroundColor(value ? Color.Transparent : v.GetMaterialColor(Resource.Attribute.colorOutlineVariant)), v => v.IsSelected);

            // The title's Selected state follows IsSelected, so state lists on the title can react
            // to selection.
            bindingSet.BindOneWay(TitleView, (v, value) => v.Selected = value, vm => vm.IsSelected);
        }

        private TextView TitleView => FindViewById<TextView>(Resource.Id.titleTextView);

        private View StartDividerView => FindViewById<View>(Resource.Id.startDividerView);

        private View Underline => FindViewById<View>(Resource.Id.underline);
    }
}
