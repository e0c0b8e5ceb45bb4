using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// A confirmation that only its buttons close: touching outside does nothing.
/// </summary>
public sealed class ModalConfirmationDialogFragment : ConfirmationDialogFragmentBase<IModalConfirmationDialogFragmentViewModel>
{
	protected override bool IsTouchOutsideCancelable => false;
}
