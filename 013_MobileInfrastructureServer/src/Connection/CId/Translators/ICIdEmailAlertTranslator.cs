/*
 * Fixes the notification translator base to ProtoCHNotification and ICIdEmailAlert, adding no
 * members.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdEmailAlertTranslator : ICIdNotificationTranslatorBase<ProtoCHNotification, ICIdEmailAlert>
{
}
