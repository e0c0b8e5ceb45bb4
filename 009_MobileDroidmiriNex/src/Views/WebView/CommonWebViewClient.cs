/*
 * Android WebView client that remembers the first URL a view loads as its root, reports page,
 * error and history events to subscribers through C# events, and decides which navigations leave
 * the web view. Every URL change from page start or history update passes through HandleUrlChange,
 * which sets RootUrl once and recomputes IsOnRootPage. ShouldOverrideUrlLoading sends a navigation
 * to a deep-link activity, the external browser or the e-mail service, in that order, and
 * otherwise lets the WebView load it. Most other callbacks only log and defer to the base client.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Webkit;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.Droid.miriNex.Views.WebView
{
  public class CommonWebViewClient : Controls.NavigatableWebViewClient
  {
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CommonWebViewClient));
    protected const string PlainTextMediaType = "text/plain";
    protected const string Utf8Encoding = "utf8";
    /// <summary>
    /// When true, every navigation not taken as a deep link goes to the external browser, so the
    /// e-mail branch in ShouldOverrideUrlLoading is reached only when this is false.
    /// </summary>
    private readonly bool _isOpenUrlInExternalBrowser;

    public CommonWebViewClient() : this(false) { }

    public CommonWebViewClient(bool isOpenUrlInExternalBrowser)
    {
      _isOpenUrlInExternalBrowser = isOpenUrlInExternalBrowser;
    }

    /// <summary>
    /// Taken from the first decoded URL seen and never replaced afterwards; it stays null until a
    /// page starts or the history updates.
    /// </summary>
    public string RootUrl { get; private set; }
    public bool IsOnRootPage { get; private set; }

    public event Action<string> VisitedHistoryUpdated;
    public event Action PageFinished;
    public event Action<string, int> HttpErrorReceived;
    public event Action ErrorReceived;

    public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
    {
      HandleUrlChange(view, url);
      base.OnPageStarted(view, url, favicon);
      // Sending the event is queued on the main thread dispatcher rather than run inline; the
      // second argument is a name for the queued work.
      InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() => DroidInfrastructureServices.SendFirebaseEventOnUrlChangedMainThreadService.SendIfNeeded(url), nameof(CommonWebViewClient) + "." + nameof(DroidInfrastructureServices.SendFirebaseEventOnUrlChangedMainThreadService));
    }

    public override void DoUpdateVisitedHistory(Android.Webkit.WebView view, string url, bool isReload)
    {
      base.DoUpdateVisitedHistory(view, url, isReload);
      HandleUrlChange(view, url);
      // Subscribers get the raw URL, not the decoded form kept in RootUrl.
      VisitedHistoryUpdated.Raise(url);
    }
    
    public override void OnLoadResource(Android.Webkit.WebView view, string url)
    {
      base.OnLoadResource(view, url);
      _logger.Info("OnLoadResource. Use trace logging lever if you want to find url");
      _logger.Trace("GET: {0}", url);
    }
    
    #pragma warning disable CS0618
    [Obsolete("deprecated, remove after dropping support of api 22")]
    public override void OnReceivedError(Android.Webkit.WebView view, ClientError errorCode, string description, string failingUrl)
    {
      // Only a failed host lookup is handled: the history is cleared and the no-connection text
      // replaces the page. Other error codes are ignored, and base is not called.
      if (errorCode == ClientError.HostLookup)
      {
        view.ClearHistory();
        view.LoadData(MobileStrings.NoInternetConnection, PlainTextMediaType, Utf8Encoding);
      }
    }
    #pragma warning restore CS0618
    
    [Obsolete("deprecated")]
    public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
    {
      // Both public overloads funnel into the string-based virtual overload, so subclasses
      // override only that one; a request with no URL passes null on.
      return ShouldOverrideUrlLoading(url, view);
    }

    public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
    {
      return ShouldOverrideUrlLoading(request?.Url?.ToString(), view);
    }

    /// <summary>
    /// A view counts as the algo app when its Tag's string equals the name of WebAppKind.Algo; a
    /// view with no tag never matches.
    /// </summary>
    private bool IsAlgoApp(Android.Webkit.WebView view) => view?.Tag?.ToString() == WebAppKind.Algo.ToString();
    
    /// <summary>
    /// Returning true tells the WebView the host has taken the URL and the WebView must not load
    /// it; false lets it load normally. Example: with the external-browser flag on, a mailto: link
    /// that is not a deep link, in a non-algo view, opens in the browser, not the e-mail service.
    /// </summary>
    protected virtual bool ShouldOverrideUrlLoading(string url, Android.Webkit.WebView view)
    {
      // We don't want algo app to handle any deeplink
      if (!IsAlgoApp(view) && TryHandleAsDeepLink(url, view))
        return true;

      // some links open the external browser
      if (TryHandleByExternalBrowser(url))
        return true;

      // mailto: links are passed to the e-mail service
      if (TryHandleAsEmailLink(url))
        return true;

      return false;
    }

    private bool TryHandleAsEmailLink(string url)
    {
      if (!url.StartsWith("mailto:"))
        return false;

      var email = url[("mailto:".Length)..];
      Mobile.Infrastructure.CommonInfrastructureServices.SendEmailService.SendEmailAsync(email, string.Empty, string.Empty);
      return true;
    }

    private bool TryHandleAsDeepLink(string url, Android.Webkit.WebView view)
    {
      if (!IsDeepLink(url))
        return false;

      // After the activity starts, the view goes back to RootUrl when one is known, and returning
      // true keeps the WebView from loading the deep link itself.
      StartActivity(url);
      if (RootUrl.HasChars())
        view.LoadUrl(RootUrl);
      
      return true;
    }

    private static void StartActivity(string url)
    {
      _logger.Info("Start with deeplink: " + url);
      // NewTask is required because the intent starts from the application context, not from an
      // activity.
      var intent = new Intent(Intent.ActionView)
        .AddFlags(ActivityFlags.NewTask)
        .SetData(Android.Net.Uri.Parse(url));
      Application.Context.StartActivity(intent);
    }

    /// <summary>
    /// CTraderWebUrl is tested only when it is non-empty, because every string starts with an empty
    /// prefix and every URL would then match; CustomLinkScheme is tested as it stands.
    /// </summary>
    private static bool IsDeepLink(string url) =>
      (DroidBuildConfiguration.Instance.CTraderWebUrl.HasChars() && url.StartsWith(DroidBuildConfiguration.Instance.CTraderWebUrl))
        || url.StartsWith(DroidBuildConfiguration.Instance.CustomLinkScheme);

    private bool TryHandleByExternalBrowser(string url)
    {
      if (!_isOpenUrlInExternalBrowser)
        return false;

      DroidInfrastructureServices.BrowserService.OpenExternalBrowser(url);
      return true;
    }

    private void HandleUrlChange(Android.Webkit.WebView view, string url)
    {
      // Decoding first means RootUrl holds, and comparisons use, the unescaped form, e.g. "%20"
      // becomes a space.
      var decodedUrl = System.Net.WebUtility.UrlDecode(url);
      RootUrl = RootUrl ?? decodedUrl;
      IsOnRootPage = IsEqualUrls(RootUrl, decodedUrl);

      // CTID makes url.history state clean
      if (IsOnRootPage && !view.CanGoBack())
        view.ClearHistory();
    }

    private static bool IsEqualUrls(string url1, string url2)
    {
      var u1 = new Uri(url1);
      var u2 = new Uri(url2);
      return Uri.Compare(u1, u2, UriComponents.Host | UriComponents.Path | UriComponents.Query, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// Empty hook for subclasses; the base class does nothing here.
    /// </summary>
    public virtual void Destroy()
    { }
    
    public override void OnFormResubmission(Android.Webkit.WebView view, Message dontResend, Message resend)
    {
      _logger.Info("OnFormResubmission");
      base.OnFormResubmission(view, dontResend, resend);
    }

    public override void OnPageCommitVisible(Android.Webkit.WebView view, string url)
    {
      _logger.Info("OnPageCommitVisible " + url);
      base.OnPageCommitVisible(view, url);
    }

    public override void OnPageFinished(Android.Webkit.WebView view, string url)
    {
      _logger.Info("OnPageFinished " + url);
      base.OnPageFinished(view, url);
      PageFinished.Raise();
    }

    public override void OnReceivedClientCertRequest(Android.Webkit.WebView view, ClientCertRequest request)
    {
      _logger.Info("OnReceivedClientCertRequest " + request?.Host.ToStringOrNullValue() + ":" + request?.Port.ToStringOrNullValue());
      base.OnReceivedClientCertRequest(view, request);
    }

    public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
    {
      _logger.Warn("OnReceivedError request: " + request.FormatForLog()
        + ", error: " + error.FormatForLog());
      base.OnReceivedError(view, request, error);
      // Raised for every failing resource request, not only the main page, after the request and
      // error are logged.
      ErrorReceived.Raise();
    }
    
    public override void OnReceivedHttpAuthRequest(Android.Webkit.WebView view, HttpAuthHandler handler, string host, string realm)
    {
      _logger.Info("OnReceivedHttpAuthRequest host: " + host + ", realm: " + realm);
      base.OnReceivedHttpAuthRequest(view, handler, host, realm);
    }
    
    public override void OnReceivedHttpError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
    {
      _logger.Warn("OnReceivedHttpError request: " + request.FormatForLog()
        + ", response: " + errorResponse.FormatForLog());
      base.OnReceivedHttpError(view, request, errorResponse);
      // Passes the request URL and the HTTP status code, e.g. a 404 response raises (url, 404).
      HttpErrorReceived?.Raise(request.Url?.ToString(), errorResponse.StatusCode);
    }
    
    public override void OnReceivedLoginRequest(Android.Webkit.WebView view, string realm, string account, string args)
    {
      _logger.Info($"OnReceivedLoginRequest realm: {realm}, account: {account}, args: {args}");
      base.OnReceivedLoginRequest(view, realm, account, args);
    }
    
    public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
    {
      _logger.Warn($"OnReceivedSslError: {error.PrimaryError}. URL: {error.Url}");
      // The base Android implementation cancels the load, so subscribers hear of the error after
      // the page has been refused.
      base.OnReceivedSslError(view, handler, error);
      ErrorReceived.Raise();
    }
    
    public override bool OnRenderProcessGone(Android.Webkit.WebView view, RenderProcessGoneDetail detail)
    {
      _logger.Info("OnRenderProcessGone");
      return base.OnRenderProcessGone(view, detail);
    }

    public override void OnSafeBrowsingHit(Android.Webkit.WebView view, IWebResourceRequest request, SafeBrowsingThreat threatType, SafeBrowsingResponse callback)
    {
      _logger.Info($"OnSafeBrowsingHit request: {request.FormatForLog()}, {threatType}");
      base.OnSafeBrowsingHit(view, request, threatType, callback);
    }
    
    #pragma warning disable CS0618
    [Obsolete("deprecated")]
    public override void OnTooManyRedirects(Android.Webkit.WebView view, Message cancelMsg, Message continueMsg)
    {
      _logger.Info("OnTooManyRedirects");
      base.OnTooManyRedirects(view, cancelMsg, continueMsg);
    }
    #pragma warning restore CS0618
  }
}
