/*
 * Fixes the notification translator base to ProtoCHMarginCall and CIdMarginCall, adding no
 * members.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdMarginCallNotificationTranslator : ICIdNotificationTranslatorBase<ProtoCHMarginCall, CIdMarginCall>
{
}
