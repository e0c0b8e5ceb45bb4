namespace Mobile.ViewModels.TestTools.BugTemplate
{
    public interface IShareBugTemplateLinkCommand : IDisposable
    {
    }
}
