using Core.Container;
using Core.Protobuf.Common;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.CId.Translators;

/// <summary>
/// Account server errors keep their code; the description is the localized text for the code.
/// A failure without an error reply is a connection error.
/// </summary>
[Export(typeof(ICIdErrorTranslator))]
public sealed class CIdErrorTranslator : ErrorTranslatorBase<Error>, ICIdErrorTranslator
{
    private readonly ICIdErrorMessageTranslator _errorMessageTranslator;

    public CIdErrorTranslator(ICIdErrorMessageTranslator errorMessageTranslator)
    {
        _errorMessageTranslator = errorMessageTranslator;
    }

    protected override Error CreateDefaultError()
    {
        return new CIdConnectionError();
    }

    protected override Error Translate(IErrorResponse errorResponse)
    {
        return new Error(errorResponse.ErrorCode,
            _errorMessageTranslator.Translate(errorResponse.ErrorCode, errorResponse.Description));
    }
}
