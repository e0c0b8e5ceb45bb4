using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication;

/// <summary>
/// Builds a successful token result from a login reply. The reply's profile is used when the
/// server sends one; otherwise the profile is made from the reply's user id, e-mail and nickname.
/// A token in the reply replaces the one the login was made with.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdTokenAuthenticationResultFactory))]
public class CIdTokenAuthenticationResultFactory : ICIdTokenAuthenticationResultFactory
{
    private readonly ICIdProfileTranslator _profileTranslator;

    public CIdTokenAuthenticationResultFactory(ICIdProfileTranslator profileTranslator)
    {
        _profileTranslator = profileTranslator;
    }

    public CIdTokenAuthenticationResult Create(string authToken, IProtoCHAuthCtidRes response)
    {
        var token = string.IsNullOrEmpty(response.AuthToken) ? authToken : response.AuthToken;
        var profile = response.Profile ?? new ProtoCHCtidProfile
        {
            UserId = response.UserId,
            Email = response.Email,
            Nickname = response.Nickname,
        };
        if (string.IsNullOrEmpty(profile.AuthToken))
        {
            profile.AuthToken = token;
        }

        return new CIdTokenAuthenticationResult(_profileTranslator.ToDomain(profile), token, response.InappToken);
    }
}
