using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;

public static class ProtoCHSignupTypeExtensions
{
    /// <summary>
    /// How the user signed in, as the domain names it. An unknown value counts as a regular
    /// sign-in.
    /// </summary>
    public static CIdAuthMethod ToHubExternalAuthMethod(this ProtoCHSignupType signupType) => signupType switch
    {
        ProtoCHSignupType.FACEBOOK => CIdAuthMethod.Facebook,
        ProtoCHSignupType.GOOGLE => CIdAuthMethod.Google,
        ProtoCHSignupType.APPLE => CIdAuthMethod.Apple,
        ProtoCHSignupType.OAUTH => CIdAuthMethod.OAuth,
        _ => CIdAuthMethod.Regular,
    };
}
