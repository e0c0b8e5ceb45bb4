/*
 * A parameterless Handle call for a back request from the web view.
 */
namespace Mobile.Infrastructure.WebView
{
    public interface IWebViewBackRequestedHandler
    {
        void Handle();
    }
}
