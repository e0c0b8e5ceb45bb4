/*
 * Shows a group of a check-box tree: a title check box, a vertical list of child items and a
 * progress bar, all bound to a group view model. Once the layout is ready, the items control gets
 * a factory that picks a child view type from each item view model's interface. Bindings then feed
 * the view model's item collection into that control one way. The title check box shows the
 * group's checked state and runs its toggle command. The progress bar is shown while the group is
 * updating.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Extensions;
using Google.Android.Material.CheckBox;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

[Register("ctrader.CheckBoxTreeGroupView")]
public class CheckBoxTreeGroupView : BindableConstraintView<CheckBoxTreeGroupView, ICheckBoxTreeGroupViewModel>
{
    public CheckBoxTreeGroupView(Context context) : base(context)
    {
    }
    
    public CheckBoxTreeGroupView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }
    
    protected override int LayoutId => Resource.Layout.view_check_box_tree_group;
    
    protected override void OnLayoutReady()
    {
        base.OnLayoutReady();
        
        // The factory checks the alias interface before the details interface, so a view model
        // that implements both gets an alias item view.
        ItemsControl.SetViewFactory((vm, context) =>
        {
            if (vm is IAliasCheckBoxTreeItemViewModel aliasVm)
            {
                return new AliasCheckBoxTreeItemView(context)
                {
                    DataContext = aliasVm
                };
            }

            if (vm is IDetailsCheckBoxTreeItemViewModel detailsVm)
            {
                return new DetailsCheckBoxTreeItemView(context)
                {
                    DataContext = detailsVm
                };
            }

            // Any other view model falls through to the simple item view and is cast to the
            // simple-item interface, so other types reach that cast.
            return new SimpleCheckBoxTreeItemView(context)
            {
                DataContext = vm.CastTo<ISimpleCheckBoxTreeItemViewModel>()
            };
        });
    }
    
    protected override void CreateBindings(BindingDescriptionSet<CheckBoxTreeGroupView, ICheckBoxTreeGroupViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindText(TitleCheckBox, vm => vm.Title)
            .BindOneWay(
                TitleCheckBox, 
                (v, value) => v.CheckedState = value.ToCheckedState(),
                vm => vm.IsChecked)
            .BindClickAndEnability(TitleCheckBox, vm => vm.ToggleIsCheckedCommand)
            .BindProperty(
                ItemsControl,
                v => v.ItemsSource,
                vm => vm.Items,
                bindMode: BindingMode.OneWay)
            .BindVisibility(ProgressBar, vm => vm.IsUpdating);
    }

    private MaterialCheckBox TitleCheckBox =>
        FindViewById<MaterialCheckBox>(Resource.Id.view_check_box_tree_group_titleCheckBox);

    private VerticalItemsControl ItemsControl =>
        FindViewById<VerticalItemsControl>(Resource.Id.view_check_box_tree_group_itemsControl);

    private ProgressBar ProgressBar =>
        FindViewById<ProgressBar>(Resource.Id.view_check_box_tree_group_progressBar);
}
