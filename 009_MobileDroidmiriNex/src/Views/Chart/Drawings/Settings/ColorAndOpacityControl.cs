using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;

/// <summary>
/// A colour setting row: the parameter's name and a swatch filled with its current colour and
/// opacity. Its data context is the row's view model.
/// </summary>
public sealed class ColorAndOpacityControl : BindableView<ColorAndOpacityControl, IColorAndOpacityRowParameterViewModel>
{
    public ColorAndOpacityControl(Context context, IAttributeSet attributeSet = null) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_color_and_opacity_control;

    private TextView NameTextView => FindViewById<TextView>(Resource.Id.ColorAndOpacityNameTextView);

    private View SwatchView => FindViewById<View>(Resource.Id.ColorAndOpacitySwatchView);

    protected override void CreateBindings(BindingDescriptionSet<ColorAndOpacityControl, IColorAndOpacityRowParameterViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindText(NameTextView, vm => vm.Name)
            .BindBackgroundToArgb(SwatchView, vm => vm.ColorRowParameterViewModel.Argb);
    }
}
