using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication;

/// <summary>
/// Builds a successful token sign-in result from the server reply and the token it was made with.
/// </summary>
public interface ICIdTokenAuthenticationResultFactory
{
    CIdTokenAuthenticationResult Create(string authToken, IProtoCHAuthCtidRes response);
}
