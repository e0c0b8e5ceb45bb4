using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.PromptReview;

/// <summary>
/// The review prompt after a profitable trade: rate (submit) or later (cancel).
/// </summary>
public interface IPromptReviewDialogViewModel : IConfirmationDialogFragmentViewModelBase
{
}
