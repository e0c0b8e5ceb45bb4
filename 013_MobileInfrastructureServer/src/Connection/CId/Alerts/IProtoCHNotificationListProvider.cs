/*
 * Exposes a single notifications list response as a property. It also carries the ready status
 * inherited from IReadyStatusProvider, so callers can check readiness before reading the property.
 */
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	public interface IProtoCHNotificationListProvider : IReadyStatusProvider
	{
		IProtoCHNotificationsListRes NotificationList { get; }
	}
}
