/*
 * A leaf row of the checkbox tree with a title, a description and a checkbox. The checkbox is
 * bound to IsChecked with the TwoWayWithoutUpdatingFromAction mode. Taps on the separate
 * TouchOverlay view run the toggle command.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

public class DetailsCheckBoxTreeItemView(Context context) : BindableConstraintView<DetailsCheckBoxTreeItemView, IDetailsCheckBoxTreeItemViewModel>(context)
{
	protected override int LayoutId { get; } = Resource.Layout.DetailsCheckBoxItemView;

	private CheckBox CheckBox => FindViewById<CheckBox>(Resource.Id.CheckBox);

	private TextView TitleText => FindViewById<TextView>(Resource.Id.TitleText);

	private TextView DescriptionText => FindViewById<TextView>(Resource.Id.DescriptionText);

	private View TouchOverlay => FindViewById<View>(Resource.Id.TouchOverlay);

	protected override void CreateBindings(BindingDescriptionSet<DetailsCheckBoxTreeItemView, IDetailsCheckBoxTreeItemViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet.BindText(TitleText, vm => vm.Title)
			.BindText(DescriptionText, vm => vm.Description)
			.BindChecked(CheckBox, vm => vm.IsChecked, BindingMode.TwoWayWithoutUpdatingFromAction)
			.BindClickAndEnability(TouchOverlay, vm => vm.ToggleIsCheckedCommand);
	}
}
