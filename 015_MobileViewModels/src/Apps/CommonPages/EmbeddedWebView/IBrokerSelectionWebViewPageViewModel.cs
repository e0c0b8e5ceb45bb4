namespace Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView
{
    /// <summary>
    /// The page that hosts the broker selection web app (WebAppKind.BrokerSelection).
    /// </summary>
    public interface IBrokerSelectionWebViewPageViewModel : IEmbeddedWebViewViewModel
    {
    }
}
