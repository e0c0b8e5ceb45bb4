using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

/// <summary>
/// Turns the account server's profile into the domain profile. The registration time comes in
/// milliseconds since the Unix epoch (UTC). The profile message carries no status: a profile that
/// the server returns for a login is an active one.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdProfileTranslator))]
public class CIdProfileTranslator : ICIdProfileTranslator
{
    public CIdUserProfile ToDomain(ProtoCHCtidProfile protoObject)
    {
        var registrationDateInUtc = protoObject.UtcRegistrationTimestamp > 0
            ? DateTimeOffset.FromUnixTimeMilliseconds(protoObject.UtcRegistrationTimestamp).UtcDateTime
            : default;

        return new CIdUserProfile(protoObject.UserId, protoObject.Email, protoObject.Nickname, protoObject.AuthToken,
            protoObject.IsEmailConfirmed, registrationDateInUtc, protoObject.PreferredLanguage, null,
            !string.IsNullOrEmpty(protoObject.AuthToken), CTIdStatus.Active);
    }
}
