/*
 * Maps each of the three external token types one to one onto the matching authentication method.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Translators;

public static class ExternalTokenTypeExtensions
{
    /// <summary>
    /// Any other value, including an undefined value cast to the enum, throws
    /// ArgumentOutOfRangeException that carries the value.
    /// </summary>
    public static CIdAuthMethod ToAuthMethod(this ExternalTokenType externalTokenType) => externalTokenType switch
    {
        ExternalTokenType.Google => CIdAuthMethod.Google,
        ExternalTokenType.Facebook => CIdAuthMethod.Facebook,
        ExternalTokenType.Apple => CIdAuthMethod.Apple,
        _ => throw new ArgumentOutOfRangeException(nameof(externalTokenType), externalTokenType, null),
    };
}
