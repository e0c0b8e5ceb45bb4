/*
 * Shows the review prompt for the given parameters. The call returns nothing, so the answer cannot
 * be awaited.
 */
using Mobile.Domain.PromptReview;

namespace Mobile.ViewModels.Dialogs.PromptReview;

public interface IPromptReviewDialogService
{
    void Show(PromptReviewParameters parameters);
}
