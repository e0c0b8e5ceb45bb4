/*
 * Chrome client that adds console logging on top of file-chooser support: each non-null console
 * message from the page is logged with an "Algo WebView" prefix, and base handling still runs.
 */
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Views.WebView
{
  public class AlgoWebChromeClient : FileChooseSupportWebChromeClient
  {
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AlgoWebChromeClient));
    
    public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
    {
      if (consoleMessage?.Message() != null)
        _logger.Info($"Algo WebView: {consoleMessage.Message()}");

      return base.OnConsoleMessage(consoleMessage);
    }
  }
}
