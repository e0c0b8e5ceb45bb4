namespace Mobile.Connection.Connection.CId.Translators;

/// <summary>
/// Translates failed replies of the account (CId) server.
/// </summary>
public interface ICIdErrorTranslator : IResponseErrorTranslator
{
}
