/*
 * Puts a size field with its header and a description line on one constraint-layout control, and
 * keeps them in step with an ISizeViewModelWithDescription. The field's value and error come from
 * the nested size-values view model, and so do its hint and increment step. The header text is set
 * once in Localize, not bound. The binding base builds the view from LayoutId and calls
 * CreateBindings and Localize; this class only adds its own bindings and text after the base has
 * added its own.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Controls.SizeControl;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.Controls;

/// <summary>
/// A size editor under its header: the size field (its label as hint, its step, its error) and the text that
/// describes the size.
/// </summary>
[Register("mirinex.SizeControlWithHeader")]
public class SizeControlWithHeader : BindableConstraintView<SizeControlWithHeader, ISizeViewModelWithDescription>
{
    /// <summary>
    /// The attribute set is optional, so the control can be built in code or inflated from a layout
    /// under the Java name given in Register.
    /// </summary>
    public SizeControlWithHeader(Context context, IAttributeSet attributeSet = null)
        : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_size_control_with_header;

    /// <summary>
    /// Each of these properties runs FindViewById on every read, so it only finds the view once
    /// LayoutId has been inflated.
    /// </summary>
    private TextView HeaderTextView => FindViewById<TextView>(Resource.Id.size_control_with_header_header);

    private MaterialIncrementableNumericControl SizeNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.size_control_with_header_size);

    private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.size_control_with_header_description);

    protected override void CreateBindings(BindingDescriptionSet<SizeControlWithHeader, ISizeViewModelWithDescription> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The value path goes through a cast to AbstractSizeViewModel, so SizeValuesViewModel must
        // derive from it; its errors are read under the key "Value".
        bindingSet
            .BindWithValidation(SizeNumericControl,
                vm => ((AbstractSizeViewModel)vm.SizeValuesViewModel).Value,
                vm => vm.SizeValuesViewModel.Errors[nameof(AbstractSizeViewModel.Value)])
            .BindOneWay(SizeNumericControl, (v, value) => v.Hint = value.HasChars() ? value : MobileStrings.Size, vm => vm.SizeValuesViewModel.Label)
            .BindOneWay(SizeNumericControl, (v, value) => v.StepSize = value, vm => vm.SizeValuesViewModel.Constraints.Step)
            .BindText(DescriptionTextView, vm => vm.Description);
    }

    protected override void Localize()
    {
        base.Localize();

        // The header is fixed text, while the field's hint follows the view model's label.
        HeaderTextView.Text = MobileStrings.Size;
    }
}
