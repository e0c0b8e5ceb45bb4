using Android.Webkit;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Shows an HTML string in a web view; null shows an empty page.
/// </summary>
public sealed class HtmlContentBinding : AndroidTargetBinding<WebView, string?>
{
	public HtmlContentBinding(WebView target) : base(target)
	{
	}

	protected override void SetValueImpl(WebView target, string? value)
		=> target.LoadDataWithBaseURL(null, value ?? string.Empty, "text/html", "UTF-8", null);
}
