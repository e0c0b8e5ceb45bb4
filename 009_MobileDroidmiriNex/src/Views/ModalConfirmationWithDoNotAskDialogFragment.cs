/*
 * Shows a confirmation dialog with Yes, No and "don't ask again" buttons, built from its own
 * layout resource and driven by a view model. CreateBindings ties the title, the content text and
 * each button's click and enabled state to the view model, and Localize sets the button captions.
 * Every view is looked up again each time it is accessed, so both steps and the Content property
 * tolerate a view that is not found.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Droid.miriNex.Views;

public sealed class ModalConfirmationWithDoNotAskDialogFragment : BaseDialogFragmentWithLayout<
	IModalConfirmationWithDoNotAskDialogViewModel>
{
	protected override int LayoutId => Resource.Layout.ModalConfirmationWithDoNotAskDialogLayout;

	protected override bool IsTouchOutsideCancelable => false;

	/// <summary>
	/// Binding target for the view model's Content. The getter returns null, and the setter does
	/// nothing, while the content view cannot be found.
	/// </summary>
	public string Content
	{
		get => ContentTextView?.Text;
		set
		{
			if (ContentTextView == null) return;

			ContentTextView.Text = value;
		}
	}

	protected override void CreateBindings(View view,
		Core.Binding.BindingContext.BindingDescriptionSet<BaseDialogFragmentWithLayout<IModalConfirmationWithDoNotAskDialogViewModel>,
			IModalConfirmationWithDoNotAskDialogViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(TitleTextView, vm => vm.Title)
			.BindProperty(this, view => view.Content, vm => vm.Content);

		bindingSet
			.BindProperty(TitleTextView, v => v.Visibility, vm => vm.Title, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance);

		bindingSet
			.BindClickAndEnability(YesButton, vm => vm.SubmitCommand)
			.BindClickAndEnability(NoButton, vm => vm.CancelCommand)
			.BindClickAndEnability(DoNotAskButton, vm => vm.DoNotAskCommand);
	}

	protected override void Localize(View view)
	{
		base.Localize(view);

		if (YesButton != null)
			YesButton.Text = MobileStrings.Yes;

		if (NoButton != null)
			NoButton.Text = MobileStrings.No;

		if (DoNotAskButton != null)
			DoNotAskButton.Text = MobileStrings.DontAskAgainButton;
	}

	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.Title);
	private TextView ContentTextView => FindViewById<TextView>(Resource.Id.Content);
	private Button YesButton => FindViewById<Button>(Resource.Id.YesButton);
	private Button NoButton => FindViewById<Button>(Resource.Id.NoButton);
	private Button DoNotAskButton => FindViewById<Button>(Resource.Id.DoNotAskButton);
}
