namespace Mobile.Infrastructure.WebView
{
    /// <summary>
    /// Values are positional, so reordering members changes their numbers.
    /// </summary>
    public enum WebViewPostMessageRoute
    {
        Algo,
        Invite,
        MobileWeb,
        Unknown
    }

    public interface IWebViewMessageTypeParser
    {
        WebViewPostMessageRoute Parse(string message);
    }
}
