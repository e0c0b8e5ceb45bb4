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
    public DroidWebViewWrapper Create(WebAppKind webAppKind)
    {
        var wrapper = new DroidWebViewWrapper(new WebChromeClient(), new CommonWebViewClient());
        // The client tells the web apps apart by the web view's tag: the algo app's own links stay in it.
        wrapper.WebView.Tag = new Java.Lang.String(webAppKind.ToString());
        return wrapper;
    }
}
