namespace Mobile.Domain.Chart.Settings;

/// <summary>
/// Answer to an action the web view asked the app to do: success, or failure with a message for
/// the web side.
/// </summary>
public sealed class WebViewActionResult
{
	private WebViewActionResult(bool succeed, string? errorMessage)
	{
		Succeed = succeed;
		ErrorMessage = errorMessage;
	}

	public bool Succeed { get; }

	public string? ErrorMessage { get; }

	public static WebViewActionResult Success() => new(true, null);

	public static WebViewActionResult Failure(string errorMessage) => new(false, errorMessage);

	public override string ToString() => Succeed ? "Success" : $"Failure: {ErrorMessage}";
}
