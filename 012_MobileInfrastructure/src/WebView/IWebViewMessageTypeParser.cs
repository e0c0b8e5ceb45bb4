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
        Unknown,

        /// <summary>
        /// Names used by the Android bridge: a message not meant for the app is Unknown, and the
        /// general MobileWeb/… commands (such as the page's ready handshake) are MobileWeb.
        /// </summary>
        NotHandled = Unknown,
        MiscCommands = MobileWeb
    }

    public interface IWebViewMessageTypeParser
    {
        WebViewPostMessageRoute Parse(string message);
    }
}
