using Core.Protobuf.Common;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.CId.Translators;

/// <summary>
/// A successful result has no error. A failed one with an error reply is translated from the
/// reply; one without (timeout, lost connection) gets the default error.
/// </summary>
public abstract class ErrorTranslatorBase<TError> : IResponseErrorTranslator where TError : Error
{
    public Error Translate(IResultWithResponse result)
    {
        if (result == null)
        {
            return CreateDefaultError();
        }

        if (result.Succeed)
        {
            return null;
        }

        return result.Response is IErrorResponse errorResponse
            ? Translate(errorResponse)
            : CreateDefaultError();
    }

    protected abstract TError CreateDefaultError();

    protected abstract TError Translate(IErrorResponse errorResponse);
}
