namespace Mobile.ViewModels.TestTools.BugTemplate
{
    public interface IShowPromptReviewDialogCommand : IDisposable
    {
    }
}
