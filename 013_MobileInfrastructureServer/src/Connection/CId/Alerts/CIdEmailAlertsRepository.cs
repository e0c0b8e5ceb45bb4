/*
 * Keeps an in-memory set of email alerts keyed by alert type, loaded from the notification list
 * provider and kept current by server push events. Readiness is false until
 * TryProcessNotificationsList has loaded the list, which happens in the constructor if the list
 * provider is already ready, and again on each of its readiness changes. The communicator can only
 * take readiness away. UpdateAsync sends a change to the server and reports the outcome through a
 * promise that the notification service also receives. The stored alerts change only when an
 * update event arrives.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(typeof(ICIdEmailAlertRepository))]
	public class CIdEmailAlertsRepository : ReadyStatusProviderBase, ICIdEmailAlertRepository
	{
		private readonly ICIdCommunicator _cIdMainConnectionManager;
		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
		private readonly ICIdEmailAlertTranslator _emailAlertTranslator;
		private readonly IProtoCHNotificationListProvider _notificationListProvider;
		/// <summary>
		/// Keyed by each alert's NotificationType, so TryGetEmailAlert and incoming events find an
		/// alert by its type.
		/// </summary>
		private readonly IRepositoryItemsDictionary<EmailAlertType, ICIdEmailAlert> _notifications;
		private readonly IEmailAlertNotificationService _notificationService;
		private readonly IPromiseFactory _promiseFactory;

		public CIdEmailAlertsRepository(ICIdCommunicator cIdMainConnectionManager, ICIdEmailAlertTranslator emailAlertTranslator,
			ICurrentTraderAccountProvider currentTraderAccountProvider, IRepositoryItemsDictionaryFactory repositoryItemsCollectionFactory,
			IEmailAlertNotificationService notificationService, IProtoCHNotificationListProvider notificationListProvider,
			IPromiseFactory promiseFactory)
		{
			_cIdMainConnectionManager = cIdMainConnectionManager;
			_emailAlertTranslator = emailAlertTranslator;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_notificationService = notificationService;
			_notificationListProvider = notificationListProvider;
			_promiseFactory = promiseFactory;
			_notifications = repositoryItemsCollectionFactory.Create<EmailAlertType, ICIdEmailAlert>(x => x.NotificationType);

			// Handlers are attached before the first load, so a later readiness change of the list
			// provider triggers a reload. The direct call covers a provider that was already
			// ready, which would raise no change event.
			_cIdMainConnectionManager.IsReadyChanged += OnCommunicatorIsReadyChanged;
			_cIdMainConnectionManager.RegisterCallback<ProtoCHNotificationUpdateEvent>(OnNotificationUpdateEventReceived);
			_notificationListProvider.IsReadyChanged += OnNotificationListProviderIsReadyChanged;
			TryProcessNotificationsList();
		}

		public IRepositoryItems<ICIdEmailAlert> Notifications => _notifications;

		public IPromise<ServerResult> UpdateAsync(ICIdEmailAlert alert, bool isEmailNotificationsEnabled, bool isPushNotificationsEnabled,
			IPublicCancellationToken cancellationToken)
		{
			var promise = _promiseFactory.Create<ServerResult>(cancellationToken);
			// With no current trader account, the promise completes at once with UnknownError. No
			// request is sent and the notification service is not told.
			var currentCtidTraderAccountId = GetCurrentCtidTraderAccountId();
			if (currentCtidTraderAccountId == null)
			{
				promise.RaiseCompleted(new ServerResult(new UnknownError()));
				return promise;
			}

			// The translated proto carries the alert's own settings, and the two delivery flags
			// from the arguments then overwrite whatever it had.
			var proto = _emailAlertTranslator.ToProto(alert);
			proto.SendEmail = isEmailNotificationsEnabled;
			proto.SendPush = isPushNotificationsEnabled;

			var request = new ProtoCHUpdateNotificationReq
			{
				CtidTraderAccountId = currentCtidTraderAccountId.Value,
				Notification = proto
			};

			// Success maps to ServerResult.Success, and failure carries the server error. Neither
			// branch touches the stored alert, which changes only when the matching update event
			// comes back.
			_cIdMainConnectionManager.SendRequestAsPromise(request)
				.OnSuccess(x => promise.RaiseCompleted(ServerResult.Success))
				.OnFailure(x => promise.RaiseCompleted(new ServerResult(x.Error)));

			// The service gets the same promise that is returned, so it observes the same
			// completion as the caller.
			_notificationService.OnUpdateEmailAlert(promise);

			return promise;
		}

		public bool TryGetEmailAlert(EmailAlertType type, out ICIdEmailAlert alert)
		{
			return _notifications.TryGetValue(type, out alert);
		}

		public event Action<ICIdEmailAlert> NotificationUpdated;

		/// <summary>
		/// Only a drop in communicator readiness is acted on. A return to ready does not set
		/// IsReady, which comes back only through a list reload.
		/// </summary>
		private void OnCommunicatorIsReadyChanged()
		{
			if (!_cIdMainConnectionManager.IsReady)
				IsReady = false;
		}

		private void OnNotificationListProviderIsReadyChanged()
		{
			BecomeNotReadyAndTryToProcessNotificationList();
		}

		private void BecomeNotReadyAndTryToProcessNotificationList()
		{
			IsReady = false;
			TryProcessNotificationsList();
		}

		/// <summary>
		/// Events for another account, or received while no account is current, are ignored. An
		/// event for a type not already stored is also dropped rather than added. The stored
		/// instance is updated in place, so holders of that reference see the new values.
		/// </summary>
		private void OnNotificationUpdateEventReceived(ProtoCHNotificationUpdateEvent proto, string cmdId)
		{
			var currentCtidTraderAccountId = GetCurrentCtidTraderAccountId();

			if (currentCtidTraderAccountId == null || proto.CtidTraderAccountId != currentCtidTraderAccountId.Value)
				return;

			var alertFromEvent = _emailAlertTranslator.ToDomain(proto.Notification);

			if (!_notifications.TryGetValue(alertFromEvent.NotificationType, out var alert))
				return;

			alert.Update(alertFromEvent);
			NotificationUpdated.Raise(alert);
		}

		/// <summary>
		/// This does nothing while the list provider is not ready, leaving IsReady as last set. A
		/// null NotificationList gives an empty but ready repository. Alerts whose type is the enum
		/// default are filtered out. The query is lazy and runs inside AddRange, after Clear.
		/// </summary>
		private void TryProcessNotificationsList()
		{
			if (!_notificationListProvider.IsReady)
				return;

			var retrievedAlerts = _notificationListProvider.NotificationList?.Notification
				.Select(proto => _emailAlertTranslator.ToDomain(proto))
				.Where(domain => domain.NotificationType != default(EmailAlertType));

			_notifications.Clear();
			if (retrievedAlerts != null)
				_notifications.AddRange(retrievedAlerts);

			IsReady = true;
		}

		/// <summary>
		/// This is null when there is no current trader account, which both the update and event
		/// paths treat as "do nothing".
		/// </summary>
		private long? GetCurrentCtidTraderAccountId()
		{
			return _currentTraderAccountProvider.CurrentTraderAccount?.CtidTraderAccountId;
		}

		/// <summary>
		/// Only unsubscribes. The stored alerts and the IsReady value are left as they are.
		/// </summary>
		public void Dispose()
		{
			_notificationListProvider.IsReadyChanged -= OnNotificationListProviderIsReadyChanged;

			_cIdMainConnectionManager.UnregisterCallback<ProtoCHNotificationUpdateEvent>(OnNotificationUpdateEventReceived);
			_cIdMainConnectionManager.IsReadyChanged -= OnCommunicatorIsReadyChanged;
		}
	}
}
