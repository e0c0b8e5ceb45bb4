using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

/// <summary>
/// Maps the account's alert settings (e-mail and push per alert type) between the account server and the app.
/// The proto's id is the alert type; a missing update time reads as "received now".
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdEmailAlertTranslator))]
public class CIdEmailAlertTranslator : ICIdEmailAlertTranslator
{
    public ICIdEmailAlert ToDomain(ProtoCHNotification proto)
    {
        var utcLastUpdateTime = proto.ShouldSerializeUtcLastUpdateTimestamp()
            ? DateTimeOffset.FromUnixTimeMilliseconds(proto.UtcLastUpdateTimestamp).UtcDateTime
            : DateTime.UtcNow;

        return new CIdEmailAlert(utcLastUpdateTime, (EmailAlertType)proto.Id, proto.SendEmail, proto.SendPush);
    }

    public ProtoCHNotification ToProto(ICIdEmailAlert domain)
    {
        return new ProtoCHNotification
        {
            Id = (long)domain.NotificationType,
            SendEmail = domain.SendEmail,
            SendPush = domain.SendPush,
        };
    }
}
