using System;
using Android.App;
using Android.Views;
using Android.Webkit;
using Mobile.Droid.miriNex.Views.WebView;

namespace Mobile.Droid.miriNex.Services.WebViews;

/// <summary>
/// One Android web view with its clients: created on Init (or on first use), moved between
/// containers as screens come and go, and destroyed with the wrapper.
/// </summary>
public class DroidWebViewWrapper
{
    private readonly WebChromeClient _webChromeClient;
    private Android.Webkit.WebView _webView;

    public DroidWebViewWrapper(WebChromeClient webChromeClient, CommonWebViewClient webViewClient)
    {
        _webChromeClient = webChromeClient;
        WebViewClient = webViewClient;
    }

    public CommonWebViewClient WebViewClient { get; }

    public Android.Webkit.WebView WebView
    {
        get
        {
            Init();
            return _webView;
        }
    }

    public bool IsDestroyed { get; private set; }

    /// <summary>
    /// Creates the web view once, with JavaScript and DOM storage on, the web apps need both.
    /// </summary>
    public virtual void Init()
    {
        if (_webView is not null)
        {
            return;
        }

        if (IsDestroyed)
        {
            throw new ObjectDisposedException(nameof(DroidWebViewWrapper));
        }

        _webView = new Android.Webkit.WebView(Application.Context);
        _webView.Settings.JavaScriptEnabled = true;
        _webView.Settings.DomStorageEnabled = true;
        _webView.SetWebViewClient(WebViewClient);
        _webView.SetWebChromeClient(_webChromeClient);
        OnInitialized(_webView);
    }

    protected virtual void OnInitialized(Android.Webkit.WebView webView)
    {
    }

    /// <summary>
    /// With reloadIfSameUrl false, a web view that already shows the URL keeps its page.
    /// </summary>
    public void LoadUrl(string url, bool reloadIfSameUrl = true)
    {
        if (!reloadIfSameUrl && string.Equals(WebView.Url, url, StringComparison.Ordinal))
        {
            return;
        }

        WebView.LoadUrl(url ?? string.Empty);
    }

    public void ClearHistory() => WebView.ClearHistory();

    /// <summary>
    /// Moves the web view into the container (out of any previous one). With
    /// mapWebViewHeightToItsContainer the web view fills the container's height, else it wraps
    /// its content.
    /// </summary>
    public void AddWebViewToContainer(ViewGroup container, bool mapWebViewHeightToItsContainer = false)
    {
        var webView = WebView;
        (webView.Parent as ViewGroup)?.RemoveView(webView);
        var height = mapWebViewHeightToItsContainer ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent;
        container.AddView(webView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, height));
    }

    public virtual void Destroy()
    {
        if (_webView is not null)
        {
            (_webView.Parent as ViewGroup)?.RemoveView(_webView);
            _webView.Destroy();
            _webView = null;
        }

        IsDestroyed = true;
    }
}
