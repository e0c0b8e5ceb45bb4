using Mobile.ViewModels.Dialogs.PromptReview;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// The review prompt: the profit's text, Rate and Later. Only its buttons answer it.
/// </summary>
public sealed class PromptReviewDialogFragment : ConfirmationDialogFragmentBase<IPromptReviewDialogViewModel>
{
	protected override bool IsTouchOutsideCancelable => false;
}
