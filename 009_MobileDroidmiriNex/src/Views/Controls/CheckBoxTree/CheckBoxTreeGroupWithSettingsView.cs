/*
 * A group row of the checkbox tree, made of a Material checkbox with the group title and a
 * settings button. The check state flows one way from the view model. A tap on the checkbox runs
 * the toggle command, and the settings button runs the settings command and is shown only when
 * SettingsVisible is true.
 */
using Android.Content;
using Android.Util;
using AndroidX.AppCompat.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Google.Android.Material.CheckBox;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

public class CheckBoxTreeGroupWithSettingsView(Context context, IAttributeSet? attributeSet)
	: BindableConstraintView<CheckBoxTreeGroupWithSettingsView, ICheckBoxTreeGroupWithSettingsViewModel>(context, attributeSet)
{
	/// <summary>
	/// This constructor is for creating the view in code, with no XML attributes.
	/// </summary>
	public CheckBoxTreeGroupWithSettingsView(Context context) : this(context, null)
	{
	}

	protected override int LayoutId => Resource.Layout.CheckBoxTreeGroupWithSettingsView;

	private MaterialCheckBox TitleCheckBox => FindViewById<MaterialCheckBox>(Resource.Id.TitleCheckBox);

	private AppCompatImageButton SettingsImageButton => FindViewById<AppCompatImageButton>(Resource.Id.SettingsImageButton);

	protected override void CreateBindings(BindingDescriptionSet<CheckBoxTreeGroupWithSettingsView, ICheckBoxTreeGroupWithSettingsViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet.BindText(TitleCheckBox, vm => vm.Title)
			.BindOneWay<CheckBoxTreeGroupWithSettingsView, ICheckBoxTreeGroupWithSettingsViewModel, MaterialCheckBox, bool>(TitleCheckBox, (v, value) => v.CheckedState = ((bool?)value).ToCheckedState(), vm => vm.IsChecked)
			.BindClickAndEnability(TitleCheckBox, vm => vm.ToggleIsCheckedCommand);

		bindingSet.BindClickAndEnability(SettingsImageButton, vm => vm.OpenSettingsCommand)
			.BindVisibility(SettingsImageButton, vm => vm.SettingsVisible);
	}
}
