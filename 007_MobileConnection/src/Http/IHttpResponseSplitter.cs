/*
 * Splits raw HTTP response text into its headers and a body that may be null.
 */
namespace Mobile.Connection.Http;

public interface IHttpResponseSplitter
{
    (string headers, string? body) Split(string htmlResponse);
}
