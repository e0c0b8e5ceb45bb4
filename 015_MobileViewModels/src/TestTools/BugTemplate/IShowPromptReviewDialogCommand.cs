/*
 * A bindable command, released through Dispose, for showing a prompt review dialog.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.TestTools.BugTemplate
{
    public interface IShowPromptReviewDialogCommand : IDisposable, IMobileCommand
    {
    }
}
