/*
 * Test tool command that opens the prompt review dialog through its dialog service when run.
 */
using Core.Container;
using Mobile.Domain.PromptReview;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs.PromptReview;

namespace Mobile.ViewModels.TestTools.BugTemplate
{
    [Export(typeof(IShowPromptReviewDialogCommand))]
    public class ShowPromptReviewDialogCommand
        : MobileCommandBase,
            IShowPromptReviewDialogCommand
    {
        private readonly IPromptReviewDialogService _promptReviewDialogService;

        public ShowPromptReviewDialogCommand(IPromptReviewDialogService promptReviewDialogService)
            : base(true, false)
        {
            _promptReviewDialogService = promptReviewDialogService;
        }

        protected override void ExecuteForMainThread()
        {
            // New parameters are built on every run from the same constant, so each run opens the
            // dialog with identical input.
            _promptReviewDialogService.Show(new PromptReviewParameters(10));
        }
    }
}
