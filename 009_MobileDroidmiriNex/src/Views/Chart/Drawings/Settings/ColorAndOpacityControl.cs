/*
 * A colour setting row and its palette entries, each a view bound to a view model. The row shows
 * the parameter's name and fills its swatch and value text from the colour parameter's Argb. It
 * lists that parameter's selectable colours in its palette list. Each entry is a
 * PaletteColorViewHolder that shows its colour's value and a mark while selected, and passes taps
 * to the colour's select command.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;

/// <summary>
/// A colour setting row: the parameter's name, a swatch filled with its current colour and
/// opacity, and the palette's colours (the selected one marked); tapping one picks it. Its data context is the row's
/// view model.
/// </summary>
public sealed class ColorAndOpacityControl : BindableView<ColorAndOpacityControl, IColorAndOpacityRowParameterViewModel>
{
    public ColorAndOpacityControl(Context context, IAttributeSet attributeSet = null) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_color_and_opacity_control;

    private TextView NameTextView => FindViewById<TextView>(Resource.Id.ColorAndOpacityNameTextView);

    private View SwatchView => FindViewById<View>(Resource.Id.ColorAndOpacitySwatchView);

    private TextView ColorTextView => FindViewById<TextView>(Resource.Id.ColorAndOpacityColorTextView);

    private DecoratedRecyclerView PaletteRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.ColorAndOpacityPalette);

    protected override void CreateBindings(BindingDescriptionSet<ColorAndOpacityControl, IColorAndOpacityRowParameterViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The holder creator is set before the items source is bound, so palette rows built when
        // the colours arrive are PaletteColorViewHolder instances.
        PaletteRecyclerView.SetViewHolderCreator((itemView, context) => new PaletteColorViewHolder(itemView, context));

        // The swatch background and the value text both read the same Argb, so they always show
        // one colour; the text is the Argb value's ToString, not a formatted hex string.
        bindingSet
            .BindText(NameTextView, vm => vm.Name)
            .BindBackgroundToArgb(SwatchView, vm => vm.ColorRowParameterViewModel.Argb)
            .BindOneWay(ColorTextView, (v, argb) => v.Text = argb.ToString(), vm => vm.ColorRowParameterViewModel.Argb)
            .BindItemsSource(PaletteRecyclerView, vm => vm.ColorRowParameterViewModel.SelectableColors);
    }
}

/// <summary>
/// A colour of the palette: its value, marked while selected; a tap picks it.
/// </summary>
public sealed class PaletteColorViewHolder : BaseRecyclerViewHolder<IColorViewModel>
{
    public PaletteColorViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IColorViewModel>, IColorViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The click is bound to the whole item view rather than to the value text, so a tap
        // anywhere on the entry runs SelectCommand.
        bindingSet
            .BindOneWay(FindViewById<TextView>(Resource.Id.palette_color_value)!, (v, argb) => v.Text = argb.ToString(), vm => vm.Argb)
            .BindVisibility(FindViewById<View>(Resource.Id.palette_color_selected)!, vm => vm.IsSelected)
            .BindClick(view, vm => vm.SelectCommand);
    }
}
