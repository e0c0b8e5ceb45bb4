namespace Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView
{
    /// <summary>
    /// The page that hosts the onboarding web app (WebAppKind.Onboarding).
    /// </summary>
    public interface IOnboardingWebViewPageViewModel : IEmbeddedWebViewViewModel
    {
    }
}
