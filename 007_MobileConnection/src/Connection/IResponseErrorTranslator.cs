using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection;

/// <summary>
/// Turns the result of a request into the Error shown for it; null when the request succeeded.
/// </summary>
public interface IResponseErrorTranslator
{
    Error Translate(IResultWithResponse result);
}
