/*
 * Sends each parsed route's message to the matching Algo, Invite or MobileWeb handler and logs
 * unknown routes. It also forwards the MobileWeb handler's PostMessageRequested event as its own
 * event, so subscribers see messages that handler wants posted back to the web view. The
 * subscription is made in the constructor and removed in Dispose.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Infrastructure.PostMessages;

namespace Mobile.Infrastructure.WebView;

[Export(typeof(IWebViewMessageDispatcher))]
public class WebViewMessageDispatcher : IWebViewMessageDispatcher, IDisposable
{
  private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WebViewMessageDispatcher");
  private readonly IAlgoPostMessageHandler _algoPostMessageHandler;
  private readonly IInvitePostMessageHandler _invitePostMessageHandler;
  private readonly IMobileWebPostMessageHandler _mobileWebPostMessageHandler;

  public WebViewMessageDispatcher(
     IAlgoPostMessageHandler algoPostMessageHandler,
     IInvitePostMessageHandler invitePostMessageHandler,
     IMobileWebPostMessageHandler mobileWebPostMessageHandler)
  {
    _algoPostMessageHandler = algoPostMessageHandler;
    _invitePostMessageHandler = invitePostMessageHandler;
    _mobileWebPostMessageHandler = mobileWebPostMessageHandler;
    // Only the MobileWeb handler is subscribed; the Algo and Invite handlers have no way back to
    // the web view through this class.
    _mobileWebPostMessageHandler.PostMessageRequested += OnPostMessageRequested;
  }

  public void CallServiceByMessageRoute(WebViewPostMessageRoute route, string message)
  {
    switch (route)
    {
      case WebViewPostMessageRoute.Algo:
        _algoPostMessageHandler.ParseAndExecuteAction(message);
        break;
      case WebViewPostMessageRoute.Invite:
        _invitePostMessageHandler.ParseAndExecuteAction(message);
        break;
      case WebViewPostMessageRoute.MobileWeb:
        _mobileWebPostMessageHandler.ParseAndExecuteAction(message);
        break;
      case WebViewPostMessageRoute.Unknown:
      default:
        // Unknown routes are only logged, so the message is dropped without an error reaching the
        // caller.
        _logger.Warn($"Unknown webView app section message type: {route}");
        break;
    }
  }

  public event Action<string>? PostMessageRequested;

  private void OnPostMessageRequested(string message)
  {
    PostMessageRequested.Raise(message);
  }
  
  public void Dispose()
  {
    // Undoes the constructor subscription; without it, the handler keeps referencing this
    // dispatcher and goes on forwarding to its subscribers.
    _mobileWebPostMessageHandler.PostMessageRequested -= OnPostMessageRequested;
  }
}
