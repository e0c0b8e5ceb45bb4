/*
 * Holds the account's margin call notifications, built from the server's notification list plus
 * defaults for anything the list lacks. Loading waits until both the defaults provider and the
 * list provider are ready, and it reruns on a readiness change of either. Each reload rebuilds one
 * persister per margin call, after disposing the previous ones. Server update events modify the
 * stored calls in place and raise NotificationUpdated. UpdateNotification sends a threshold change
 * and reports the outcome through a promise shared with the notification service. A drop in
 * communicator readiness clears IsReady until the next reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain;
using Mobile.Domain.Application.Ready;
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
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(typeof(ICIdMarginCallRepository))]
	public class CIdMarginCallsRepository : ReadyStatusProviderBase, ICIdMarginCallRepository
	{
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
		private readonly IDefaultMarginCallsProvider _defaultMarginCallsProvider;
		/// <summary>
		/// Owned here: one entry per stored margin call, disposed and refilled on each reload and
		/// disposed in Dispose.
		/// </summary>
		private readonly IList<IMarginCallPersister> _marginCallPersisters = new List<IMarginCallPersister>();
		private readonly Func<CIdMarginCall, IMarginCallPersister> _marginCallPersisterFactory;
		private readonly ICIdMarginCallNotificationTranslator _marginCallTranslator;
		private readonly IProtoCHNotificationListProvider _notificationListProvider;
		/// <summary>
		/// The key is the NotificationType enum cast to long, so every lookup must cast the same
		/// way.
		/// </summary>
		private readonly IRepositoryItemsDictionary<long, CIdMarginCall> _notifications;
		private readonly IMarginCallNotificationService _notificationService;

		public CIdMarginCallsRepository(ICIdCommunicator cIdCommunicator, ICIdMarginCallNotificationTranslator marginCallTranslator,
			ICurrentTraderAccountProvider currentTraderAccountProvider, IRepositoryItemsDictionaryFactory repositoryItemsCollectionFactory,
			IMarginCallNotificationService notificationService, IDefaultMarginCallsProvider defaultMarginCallsProvider,
			Func<CIdMarginCall, IMarginCallPersister> marginCallPersisterFactory, IProtoCHNotificationListProvider notificationListProvider)
		{
			_cIdCommunicator = cIdCommunicator;
			_marginCallTranslator = marginCallTranslator;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_notificationService = notificationService;
			_defaultMarginCallsProvider = defaultMarginCallsProvider;
			_marginCallPersisterFactory = marginCallPersisterFactory;
			_notificationListProvider = notificationListProvider;
			_notifications = repositoryItemsCollectionFactory.Create<long, CIdMarginCall>(x => (long)x.NotificationType);

			// Subscriptions come before the initial load, so providers that become ready later
			// trigger a reload. The direct call handles providers that are already ready.
			_cIdCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
			_cIdCommunicator.RegisterCallback<ProtoCHMarginCallUpdateEvent>(OnUpdateEventReceived);
			_defaultMarginCallsProvider.IsReadyChanged += OnDefaultMarginCallsProviderIsReadyChanged;
			_notificationListProvider.IsReadyChanged += OnNotificationListProviderIsReadyChanged;
			TryProcessNotificationsList();
		}

		public IRepositoryItems<CIdMarginCall> Notifications => _notifications;

		public IPromise<ServerResult> UpdateNotification(CIdMarginCall domainObject, decimal marginLevel, IPublicCancellationToken cancellationToken)
		{
			// This promise is created directly, while the cancellation token goes to the outgoing
			// request.
			var promise = new Promise<ServerResult>();
			var currentCtidTraderAccountId = GetCurrentCtidTraderAccountId();
			// With no current account, it completes immediately with UnknownError and nothing is
			// sent.
			if (currentCtidTraderAccountId == null)
			{
				promise.RaiseCompleted(new ServerResult(new UnknownError()));
				return promise;
			}

			var proto = _marginCallTranslator.ToProto(domainObject);
			// The threshold argument replaces the one translated from the domain object. It is
			// converted to the protocol's representation by ToProtoMarginLevelThreshold.
			proto.MarginLevelThreshold = marginLevel.ToProtoMarginLevelThreshold();

			var request = new ProtoCHMarginCallUpdateReq
			{
				CtidTraderAccountId = currentCtidTraderAccountId.Value,
				MarginCall = proto
			};

			_cIdCommunicator.SendRequestAsPromise(request, cancellationToken)
				.OnSuccess(x => promise.RaiseCompleted(ServerResult.Success))
				.OnFailure(x => promise.RaiseCompleted(new ServerResult(x.Error)));

			// The notification service receives the same promise the caller gets.
			_notificationService.OnUpdateMarginCall(promise);

			return promise;
		}

		public event Action<CIdMarginCall> NotificationUpdated;

		/// <summary>
		/// A return to ready is not acted on. IsReady is restored only by
		/// TryProcessNotificationsList.
		/// </summary>
		private void OnCommunicatorIsReadyChanged()
		{
			if (!_cIdCommunicator.IsReady)
				IsReady = false;
		}

		private void OnNotificationListProviderIsReadyChanged()
		{
			BecomeNotReadyAndTryToProcessNotificationList();
		}

		/// <summary>
		/// Default calls feed into the merged list, so a change here forces the same reload as a
		/// list change.
		/// </summary>
		private void OnDefaultMarginCallsProviderIsReadyChanged()
		{
			BecomeNotReadyAndTryToProcessNotificationList();
		}

		private void BecomeNotReadyAndTryToProcessNotificationList()
		{
			IsReady = false;
			TryProcessNotificationsList();
		}

		/// <summary>
		/// Resends the object's own current threshold.
		/// </summary>
		public IPromise<ServerResult> UpdateNotification(CIdMarginCall domainObject, IPublicCancellationToken cancellationToken)
		{
			return UpdateNotification(domainObject, domainObject.MarginLevelThreshold, cancellationToken);
		}

		/// <summary>
		/// Events for other accounts are ignored, and so are margin call types not already stored.
		/// GetItemOrDefault returns null for those, so nothing is added.
		/// </summary>
		private void OnUpdateEventReceived(ProtoCHMarginCallUpdateEvent proto, string cmdId)
		{
			var currentCtidTraderAccountId = GetCurrentCtidTraderAccountId();

			if (currentCtidTraderAccountId == null || proto.CtidTraderAccountId != currentCtidTraderAccountId.Value)
				return;

			var marginCallFromEvent = _marginCallTranslator.ToDomain(proto.MarginCall);

			var marginCall = _notifications.GetItemOrDefault((long)marginCallFromEvent.NotificationType);
			if (marginCall == null)
				return;

			marginCall.Update(marginCallFromEvent);
			NotificationUpdated.Raise(marginCall);
		}

		/// <summary>
		/// Both providers must be ready. The translated array is materialised once, so the defaults
		/// provider, the persisters and the dictionary all share the same instances. For example,
		/// if the list has two margin calls and the defaults provider returns one more for them,
		/// three calls are stored and three persisters are created.
		/// </summary>
		private void TryProcessNotificationsList()
		{
			if (!_defaultMarginCallsProvider.IsReady || !_notificationListProvider.IsReady)
				return;

			var retrievedMarginCalls = _notificationListProvider.NotificationList.MarginCall
				.Select(proto => _marginCallTranslator.ToDomain(proto)).ToArray();

			var missingMarginCalls = _defaultMarginCallsProvider.GetMissingMarginCalls(retrievedMarginCalls);

			var resultingMarginCalls = retrievedMarginCalls.Concat(missingMarginCalls).ToArray();

			// Old persisters are disposed before new ones are made, so the list always matches the
			// current set of margin calls.
			DisposeAndClearMarginCallPersisters();
			CreateMarginCallPersisters(resultingMarginCalls);

			_notifications.Clear();
			_notifications.AddRange(resultingMarginCalls);

			IsReady = true;
		}

		/// <summary>
		/// The factory is invoked once per margin call, and each result is kept so it can be
		/// disposed later.
		/// </summary>
		private void CreateMarginCallPersisters(IEnumerable<CIdMarginCall> marginCalls)
		{
			foreach (var marginCall in marginCalls)
			{
				var persister = _marginCallPersisterFactory(marginCall);

				_marginCallPersisters.Add(persister);
			}
		}

		private long? GetCurrentCtidTraderAccountId()
		{
			return _currentTraderAccountProvider.CurrentTraderAccount?.CtidTraderAccountId;
		}

		/// <summary>
		/// Clearing after DisposeAll stops a later reload or Dispose from disposing the same
		/// persisters twice.
		/// </summary>
		private void DisposeAndClearMarginCallPersisters()
		{
			_marginCallPersisters.DisposeAll();
			_marginCallPersisters.Clear();
		}

		/// <summary>
		/// Persisters are released first, and then every subscription made in the constructor is
		/// removed.
		/// </summary>
		public void Dispose()
		{
			DisposeAndClearMarginCallPersisters();

			_notificationListProvider.IsReadyChanged -= OnNotificationListProviderIsReadyChanged;
			_defaultMarginCallsProvider.IsReadyChanged -= OnDefaultMarginCallsProviderIsReadyChanged;

			_cIdCommunicator.UnregisterCallback<ProtoCHMarginCallUpdateEvent>(OnUpdateEventReceived);
			_cIdCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
		}
	}
}
