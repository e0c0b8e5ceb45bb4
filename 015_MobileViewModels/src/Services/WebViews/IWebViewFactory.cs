namespace Mobile.ViewModels.Services.WebViews;

/// <summary>
/// Creates the platform web view that hosts one web app.
/// </summary>
public interface IWebViewFactory<out TWebView> where TWebView : class
{
	TWebView Create(WebAppKind webAppKind);
}
