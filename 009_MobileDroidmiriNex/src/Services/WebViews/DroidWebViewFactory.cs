using Android.Webkit;
using Mobile.Droid.miriNex.Views.WebView;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.Droid.miriNex.Services.WebViews;

/// <summary>
/// Makes the web view wrapper of a web app kind: a plain chrome client and a client that keeps
/// links inside the web view.
/// </summary>
public sealed class DroidWebViewFactory : IWebViewFactory<DroidWebViewWrapper>
{
    public DroidWebViewWrapper Create(WebAppKind webAppKind) => new(new WebChromeClient(), new CommonWebViewClient());
}
