/*
 * Declares handling a proto request message and returning a string asynchronously.
 */
using System.Reflection;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Mobile.Infrastructure.WebView;

public interface IWebViewProtoRequestsService
{
    Task<string> HandleProtoRequestAsync(string message);
}
