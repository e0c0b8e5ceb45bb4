/*
 * WebView client that turns load errors into a ClientErrorReceived event carrying the Android
 * error code. Errors count only for the root URL unless ShouldHandleErrorsForNonRootUrl is set.
 * Both the deprecated and the current OnReceivedError overloads feed HandleReceivedError, which
 * accepts calls from whichever overload reaches it first.
 */
using System;
using Android.Webkit;

namespace Mobile.Droid.miriNex.Views.WebView
{
  public class WebViewClientForCustomErrorHandling : CommonWebViewClient
  {
    public event Action<ClientError> ClientErrorReceived;

    #pragma warning disable CS0618
    [Obsolete("deprecated, remove after dropping support of api 22")]
    public override void OnReceivedError(Android.Webkit.WebView view, ClientError errorCode, string description, string failingUrl)
    {
      // This overload skips base, so the no-connection text is not shown. Matching the root uses
      // exact string equality, not IsEqualUrls.
      if (ShouldHandleErrorsForNonRootUrl || RootUrl == failingUrl)
        HandleReceivedError(errorCode, WasCalledFrom.DeprecatedOnReceivedError);
    }
    #pragma warning restore CS0618

    public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
    {
      base.OnReceivedError(view, request, error);
      if (ShouldHandleErrorsForNonRootUrl || RootUrl == request.Url?.ToString())
        HandleReceivedError(error.ErrorCode, WasCalledFrom.OnReceivedError);
    }

    public bool ShouldHandleErrorsForNonRootUrl { get; set; }

    private void HandleReceivedError(ClientError? errorCode, WasCalledFrom wasCalledFrom)
    {
      // Some devices (example: Redmi 9T) call two export error handle methods, when export raise error. We need to prevent it
      _wasCalledFrom ??= wasCalledFrom;
      // The first caller's kind stays fixed for the life of the instance, so later errors arriving
      // through the other overload are dropped.
      if (_wasCalledFrom != wasCalledFrom)
        return;

      if (!errorCode.HasValue)
        return;
      
      ClientErrorReceived?.Invoke(errorCode.Value);
    }

    private WasCalledFrom? _wasCalledFrom;

    private enum WasCalledFrom
    {
      OnReceivedError,
      DeprecatedOnReceivedError
    }
  }
}
