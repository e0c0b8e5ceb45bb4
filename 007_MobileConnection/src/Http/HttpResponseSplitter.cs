/*
 * Splits raw HTTP response text at the first blank line (CRLF CRLF) into headers and body. The
 * body is null when no blank line exists.
 */
using Core.Container;

namespace Mobile.Connection.Http;

[Export(typeof(IHttpResponseSplitter))]
public class HttpResponseSplitter : IHttpResponseSplitter
{
    public (string headers, string? body) Split(string htmlResponse)
    {
        var headersBodySplit = htmlResponse.Split("\r\n\r\n", 2);
        return headersBodySplit.Length == 2 ? (headersBodySplit[0], headersBodySplit[1]) : (headersBodySplit[0], null);
    }
}
