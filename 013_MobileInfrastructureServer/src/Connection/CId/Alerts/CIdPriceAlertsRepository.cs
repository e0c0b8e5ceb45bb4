/*
 * Keeps an in-memory collection of price alerts for the current trader account, keyed by alert id,
 * and keeps it in step with the CId server. The full list comes from the notification list
 * provider. The constructor loads it once, and it is reloaded each time the provider's readiness
 * changes, replacing the whole collection. Between loads, server push events for create, remove,
 * update and trigger are applied one at a time. For an account whose sharing status is
 * SharedAccount, the collection is emptied and push events are ignored.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(ICIdPriceAlertsRepository))]
	public class CIdPriceAlertsRepository: ICIdPriceAlertsRepository
	{
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly Lazy<ICurrentTraderAccountProvider> _currentTraderAccountProvider;
		private readonly IProtoCHNotificationListProvider _notificationListProvider;
		private readonly IRepositoryItemsDictionary<long, IPriceAlert> _priceAlertsDictionary;
		private readonly ICIdPriceAlertTranslator _priceAlertTranslator;
		private readonly ISharingStatusDetectionService _sharingStatusDetectionService;

		public CIdPriceAlertsRepository(
			ICIdCommunicator cIdCommunicator,
			ICIdPriceAlertTranslator priceAlertTranslator,
			Lazy<ICurrentTraderAccountProvider> currentTraderAccountProvider,
			IRepositoryItemsDictionaryFactory repositoryItemsCollectionFactory,
			IProtoCHNotificationListProvider notificationListProvider,
			ISharingStatusDetectionService sharingStatusDetectionService)
		{
			_cIdCommunicator = cIdCommunicator;
			_priceAlertTranslator = priceAlertTranslator;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_notificationListProvider = notificationListProvider;
			_sharingStatusDetectionService = sharingStatusDetectionService;
			// Keyed by Id; every push handler below looks alerts up by this key.
			_priceAlertsDictionary = repositoryItemsCollectionFactory.Create<long, IPriceAlert>(alert => alert.Id);
			_cIdCommunicator.RegisterCallback<ProtoCHPriceAlertUpdateEvent>(OnUpdateEventReceived);
			// Subscribing before the first load means a list that becomes ready later still gets
			// loaded, while the direct call covers a list that is already ready.
			_notificationListProvider.IsReadyChanged += TryLoadNotifications;
			TryLoadNotifications();
		}

		public IRepositoryItems<IPriceAlert> Notifications => _priceAlertsDictionary;

		public event Action<IPriceAlert> PriceAlertTriggered;
		public event Action<IPriceAlert> PriceAlertDeleted;
		public event Action<IPriceAlert> NotificationUpdated;

		public bool IsLoading
		{
			get { return _isLoading; }
			// Raises IsLoadingChanged only on a real change, so repeated loads that keep the value
			// true fire nothing.
			private set
			{
				if (_isLoading == value)
				{
					return;
				}

				_isLoading = value;
				IsLoadingChanged.Raise();
			}
		}

		public event Action IsLoadingChanged;

		public void Dispose()
		{
			_notificationListProvider.IsReadyChanged -= TryLoadNotifications;
			_cIdCommunicator.UnregisterCallback<ProtoCHPriceAlertUpdateEvent>(OnUpdateEventReceived);
		}

		public event Action Updated;

		/// <summary>
		/// IsLoading goes true on every readiness change, including when the provider stops being
		/// ready. It returns to false only once a non-null list is processed while the provider is
		/// ready, and the old alerts stay in the collection until then.
		/// </summary>
		private void TryLoadNotifications()
		{
			IsLoading = true;
			TryProcessNotificationsList(_notificationListProvider.NotificationList);
		}

		/// <summary>
		/// Events for another account id, for no current account or for a shared account (where the
		/// id helper returns null) are dropped before translation.
		/// </summary>
		private void OnUpdateEventReceived(ProtoCHPriceAlertUpdateEvent proto, string cmdId)
		{
			var currentCtidTraderAccountId = GetCurrentCtidTraderAccountId();

			if ((currentCtidTraderAccountId == null) || (currentCtidTraderAccountId.Value != proto.CtidTraderAccountId))
			{
				return;
			}

			var domain = _priceAlertTranslator.ToDomain(proto.PriceAlert);

			switch (proto.Action)
			{
				case ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaCreate:
					HandleCreatedEvent(domain);
					break;
				case ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaRemove:
					// Removal uses the alert translated from the event, so PriceAlertDeleted
					// listeners get that new object, not the stored instance.
					_priceAlertsDictionary.RemoveByKey(domain.Id);
					PriceAlertDeleted?.Raise(domain);
					break;
				case ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaUpdate:
					HandleUpdatedEvent(domain);
					break;
				case ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaTriggered:
					HandleTriggered(domain);
					break;
				default:
					proto.Action.HandleUnknownEnumValue(0, nameof(CIdPriceAlertsRepository));
					break;
			}
		}

		/// <summary>
		/// A create for an id already held is ignored, so a duplicate event neither replaces the
		/// stored alert nor raises Updated.
		/// </summary>
		private void HandleCreatedEvent(IPriceAlert domain)
		{
			if (_priceAlertsDictionary.ContainsKey(domain.Id))
			{
				return;
			}

			_priceAlertsDictionary.Add(domain);
			Updated.Raise();
		}

		/// <summary>
		/// Raises with the stored instance rather than the translated one; an id not in the
		/// collection raises nothing.
		/// </summary>
		private void HandleTriggered(IPriceAlert domain)
		{
			if (!_priceAlertsDictionary.TryGetValue(domain.Id, out var priceAlert))
			{
				return;
			}

			PriceAlertTriggered.Raise(priceAlert);
		}

		/// <summary>
		/// Updates the stored instance in place, so references held by listeners see the new
		/// values; unknown ids are ignored.
		/// </summary>
		private void HandleUpdatedEvent(IPriceAlert priceAlert)
		{
			if (!_priceAlertsDictionary.TryGetValue(priceAlert.Id, out var alert))
			{
				return;
			}

			alert.UpdateFrom(priceAlert);
			NotificationUpdated.Raise(alert); 
		}

		private void TryProcessNotificationsList(IProtoCHNotificationsListRes response)
		{
			if (response == null)
			{
				return;
			}
			
			if (!_notificationListProvider.IsReady)
			{
				return;
			}

			// A shared account gets an empty collection even when the list response holds alerts.
			if (_currentTraderAccountProvider.Value.CurrentTraderAccount is { } account &&
			    _sharingStatusDetectionService.GetStatus(account) == AccountSharingStatus.SharedAccount)
			{
				_priceAlertsDictionary.Clear();
			}
			else
			{
				// Select is lazy, so translation runs inside AddRange, after Clear.
				var priceAlerts = response.PriceAlert.Select(proto => _priceAlertTranslator.ToDomain(proto));
					
				_priceAlertsDictionary.Clear();
				_priceAlertsDictionary.AddRange(priceAlerts);
			}

			IsLoading = false;
		}

		/// <summary>
		/// Returns null both when there is no current account and for a shared account, which makes
		/// OnUpdateEventReceived ignore every push event in those cases.
		/// </summary>
		private long? GetCurrentCtidTraderAccountId()
		{
			if (_currentTraderAccountProvider.Value.CurrentTraderAccount is { } account &&
			    _sharingStatusDetectionService.GetStatus(account) == AccountSharingStatus.SharedAccount)
			{
				return null;
			}
			
			return _currentTraderAccountProvider.Value.CurrentTraderAccount?.CtidTraderAccountId;
		}
		
		private bool _isLoading;
		
		
	}
}
