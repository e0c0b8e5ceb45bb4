using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

/// <summary>
/// Maps a margin call level (its type and threshold in whole percents) between the account server and the app;
/// the account id is filled by the request that sends it.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdMarginCallNotificationTranslator))]
public class CIdMarginCallNotificationTranslator : ICIdMarginCallNotificationTranslator
{
    public CIdMarginCall ToDomain(ProtoCHMarginCall proto)
    {
        var utcLastUpdateTime = proto.ShouldSerializeUtcLastUpdateTimestamp()
            ? DateTimeOffset.FromUnixTimeMilliseconds(proto.UtcLastUpdateTimestamp).UtcDateTime
            : DateTime.MinValue;

        return new CIdMarginCall(proto.MarginLevelThreshold, utcLastUpdateTime, (EmailAlertType)proto.MarginCallType);
    }

    public ProtoCHMarginCall ToProto(CIdMarginCall domain)
    {
        return new ProtoCHMarginCall
        {
            MarginCallType = (int)domain.NotificationType,
            MarginLevelThreshold = domain.MarginLevelThreshold.ToProtoMarginLevelThreshold(),
        };
    }
}
