/*
 * A plain leaf row of the checkbox tree in which a single checkbox shows the title and the checked
 * state. Taps on it run the view model's toggle command.
 */
using Android.Content;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

public class SimpleCheckBoxTreeItemView(Context context)
	: BindableConstraintView<SimpleCheckBoxTreeItemView, ISimpleCheckBoxTreeItemViewModel>(context)
{
	protected override int LayoutId => Resource.Layout.ConversionConfigContainerItemView;

	private CheckBox CheckBox => FindViewById<CheckBox>(Resource.Id.CheckBox);
	
	protected override void CreateBindings(BindingDescriptionSet<SimpleCheckBoxTreeItemView, ISimpleCheckBoxTreeItemViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet.BindText(CheckBox, vm => vm.Title)
			.BindChecked(CheckBox, vm => vm.IsChecked)
			.BindClickAndEnability(CheckBox, vm => vm.ToggleIsCheckedCommand);
	}
}
