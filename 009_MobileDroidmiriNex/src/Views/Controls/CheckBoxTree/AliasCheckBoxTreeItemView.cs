/*
 * Shows one alias entry of a check-box tree as a check box and an image button, both driven by an
 * item view model. The check box takes its text and checked state from the view model, and a click
 * on it runs the toggle command. The image button runs the command that opens symbol aliases. Both
 * controls are found by id in the inflated layout each time they are read, not cached.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Java.Interop;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

public class AliasCheckBoxTreeItemView : BindableConstraintView<AliasCheckBoxTreeItemView, IAliasCheckBoxTreeItemViewModel>
{
    public AliasCheckBoxTreeItemView(Context context) : base(context)
    {
    }
    
    protected override int LayoutId => Resource.Layout.view_alias_check_box_tree_item;
    
    protected override void CreateBindings(
        BindingDescriptionSet<AliasCheckBoxTreeItemView, IAliasCheckBoxTreeItemViewModel> bindingSet)
    {
        // The base bindings are registered first, then the four bindings for this item are chained
        // onto the same set.
        base.CreateBindings(bindingSet);

        bindingSet
            .BindText(CheckBox, vm => vm.Title)
            .BindChecked(CheckBox, vm => vm.IsChecked)
            .BindClickAndEnability(CheckBox, vm => vm.ToggleIsCheckedCommand)
            .BindClickAndEnability(OpenSymbolAliasesImageButton, vm => vm.OpenSymbolAliasesCommand);
    }

    private CheckBox CheckBox =>
        FindViewById<CheckBox>(Resource.Id.view_alias_check_box_tree_item_checkBox);
    
    private AppCompatImageButton OpenSymbolAliasesImageButton =>
        FindViewById<AppCompatImageButton>(Resource.Id.view_alias_check_box_tree_item_openSymbolAliasesImageButton);
}
