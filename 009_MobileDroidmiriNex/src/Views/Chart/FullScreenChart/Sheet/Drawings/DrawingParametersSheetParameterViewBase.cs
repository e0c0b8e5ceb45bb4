/*
 * Supplies the shared layout and bindings for drawing parameter cells that show an icon.
 * Subclasses pass themselves as TParameterView so the binding set is typed to the concrete view.
 * They call base.CreateBindings first and then add their own bindings to the same set. The icon
 * tint follows IsSelected unless a subclass turns off ShouldTint and tints from some other flag.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings
{
    public abstract class DrawingParametersSheetParameterViewBase<TParameterView, TParameterViewModel> : BindableView<TParameterView, TParameterViewModel>
        where TParameterView : DrawingParametersSheetParameterViewBase<TParameterView, TParameterViewModel>
        where TParameterViewModel : class, IDrawingParametersSheetParameterViewModel
    {
        protected DrawingParametersSheetParameterViewBase(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.DrawingParametersSheetParameterView;
        /// <summary>
        /// Read inside the IsSelected callback on each change, so an override that returns false
        /// leaves the icon untinted by this class.
        /// </summary>
        protected virtual bool ShouldTint => true;

        protected override void CreateBindings(BindingDescriptionSet<TParameterView, TParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindClick(ImageView, vm => vm.TapCommand)
                      .BindImageResourceFromId(ImageView, vm => vm.Icon, SheetDrawingParameterIconToImageIdConverter.Instance)
                      .BindOneWay(ImageView, (v, value) =>
                      {
                          if (ShouldTint)
                          {
                              // Selected icons take colorOnSurface and others take colorOutline,
                              // both resolved from the current theme.
                              v.SetTint(v.GetMaterialColor(value ? Resource.Attribute.colorOnSurface : Resource.Attribute.colorOutline));
                          }
                      }, vm => vm.IsSelected)
                      .BindVisibility(StartDividerView, vm => vm.IsGroupStarter)
                      .BindOneWay(Underline, (v, value) => v.SetBackgroundColor(value ? v.GetColorById(Android.Resource.Color.Transparent) : v.GetMaterialColor(Resource.Attribute.colorOutlineVariant)), v => v.IsSelected);
        }

        /// <summary>
        /// Looked up with FindViewById on every access rather than stored; protected so subclasses
        /// can bind to the same icon.
        /// </summary>
        protected ImageView ImageView => FindViewById<ImageView>(Resource.Id.imageView);

        private View StartDividerView => FindViewById<View>(Resource.Id.startDividerView);

        private View Underline => FindViewById<View>(Resource.Id.underline);
    }
}
