/*
 * Loads a bound address into a WebView after logging it through SecureString; a null value is
 * ignored and leaves the current page.
 */
using Android.Webkit;

using Core.Binding;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Bindings;

public class UrlBinding(WebView view) : AndroidTargetBinding<WebView, string>(view)
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UrlBinding));

	protected override void SetValueImpl(WebView target, string? url)
	{
		if (url == null)
		{
			return;
		}

		_logger.Info("Url: " + url.SecureString());
		target.LoadUrl(url);
	}
}
