namespace Mobile.Connection.Connection.CId.Translators;

/// <summary>
/// Gives the text shown to the user for an account server error code.
/// </summary>
public interface ICIdErrorMessageTranslator
{
    /// <summary>
    /// Codes with no localized text give the server's description, or the code when there is none.
    /// </summary>
    string Translate(string errorCode, string description);
}
