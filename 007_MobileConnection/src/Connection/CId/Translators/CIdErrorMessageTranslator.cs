/*
 * Turns account-server error codes into localized messages. When no message applies, it falls back
 * to the server's own description and then to the code itself.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.Connection.Connection.CId.Translators;

[Export(typeof(ICIdErrorMessageTranslator))]
public sealed class CIdErrorMessageTranslator : ICIdErrorMessageTranslator
{
    /// <summary>
    /// Each entry is a function, so the localized string is read at every Translate call rather
    /// than once when the table is built. Two codes share the same message.
    /// </summary>
    private static readonly Dictionary<string, Func<string>> _messages = new()
    {
        ["CH_EMAIL_INVALID"] = () => MobileStrings.HubErrorMessageTranslator_InvalidEmailAddress,
        ["CH_EMAIL_ALREADY_EXISTS"] = () => MobileStrings.HubErrorMessageTranslator_EmailAlreadyExists,
        ["CH_CTID_INVALID"] = () => MobileStrings.HubErrorMessageTranslator_InvalidCtid,
        ["CH_NICKNAME_ALREADY_EXISTS"] = () => MobileStrings.HubErrorMessageTranslator_UsernameIsAlreadyTaken,
        ["CH_ACCESS_DENIED"] = () => MobileStrings.HubErrorMessageTranslator_InvalidCtidOrPassword,
        ["CH_CTID_NOT_FOUND"] = () => MobileStrings.HubErrorMessageTranslator_InvalidCtidOrPassword,
        ["CH_CTID_NOT_CONFIRMED"] = () => MobileStrings.HubErrorMessageTranslator_CtidIsNotConfirmed,
        ["CH_PASSWORD_INVALID"] = () => MobileStrings.HubErrorMessageTranslator_InvalidPassword,
    };

    public string Translate(string errorCode, string description)
    {
        // Dictionary lookup throws on a null key, so a null code skips the table.
        if (errorCode != null && _messages.TryGetValue(errorCode, out var message))
        {
            var text = message();
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }

        // An empty localized text also ends up here. For example, an unknown code "X" with
        // description "" returns "X", and null for both returns null.
        return string.IsNullOrEmpty(description) ? errorCode : description;
    }
}
