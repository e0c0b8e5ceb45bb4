/*
 * Confirmation dialog whose IsTouchOutsideCancelable returns true. On top of the base bindings, it
 * routes the view's TouchedOutside event, named by string, to the view model's
 * TouchedOutsideCommand.
 */
using Core.Binding.BindingContext;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.miriNex.Views;

public sealed class ModelessConfirmationDialogFragment : ConfirmationDialogFragmentBase<IModelessConfirmationDialogFragmentViewModel>
{
	protected override bool IsTouchOutsideCancelable => true;

	protected override void CreateBindings(Android.Views.View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IModelessConfirmationDialogFragmentViewModel>, IModelessConfirmationDialogFragmentViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.Bind(this)
			.For("TouchedOutside")
			.To(vm => vm.TouchedOutsideCommand);
	}
}
