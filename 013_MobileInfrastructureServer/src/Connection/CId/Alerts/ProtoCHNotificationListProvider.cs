/*
 * Fetches the CId notification list for the current trader account and exposes it, with IsReady
 * marking when the held list belongs to that account. A request goes out at construction, when the
 * communicator becomes ready and when the current account changes. It is sent only if the
 * communicator is ready, an account exists and that account's id differs from the account the held
 * list was loaded for. Losing the communicator clears the list and owner, so the next ready state
 * refetches. Failed requests are only logged and leave IsReady false until the next trigger.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(IProtoCHNotificationListProvider))]
	public class ProtoCHNotificationListProvider : ReadyStatusProviderBase, IProtoCHNotificationListProvider
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ProtoCHNotificationListProvider));
		
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

		/// <summary>
		/// The account the held list was loaded for; null means no list, so any current account
		/// counts as needing an update.
		/// </summary>
		private ICIdTraderAccount _notificationsOwner;

		public ProtoCHNotificationListProvider(ICIdCommunicator cIdCommunicator, ICurrentTraderAccountProvider currentTraderAccountProvider)
			: base(ThreadKind.Unknown)
		{
			_cIdCommunicator = cIdCommunicator;
			_currentTraderAccountProvider = currentTraderAccountProvider;
			
			_cIdCommunicator.IsReadyChanged += OnCIdCommunicatorIsReadyChanged;
			_currentTraderAccountProvider.CurrentTraderAccountChanged += OnCurrentLinkedAccountInvalidated;
			TrySendRequest();
		}
		
		private ICIdTraderAccount CtIdTraderAccount => _currentTraderAccountProvider.CurrentTraderAccount;

		/// <summary>
		/// Ids are compared, not instances, so switching to another object for the same account id
		/// sends nothing.
		/// </summary>
		private bool IsNeedToUpdateNotifications => _cIdCommunicator.IsReady && (CtIdTraderAccount != null) && (CtIdTraderAccount.CtidTraderAccountId != _notificationsOwner?.CtidTraderAccountId);

		public IProtoCHNotificationsListRes NotificationList { get; private set; }

		private void OnCIdCommunicatorIsReadyChanged()
		{
			if (_cIdCommunicator.IsReady)
			{
				TrySendRequest();
				return;
			}
			
			Reset();
		}

		private void OnCurrentLinkedAccountInvalidated()
		{
			TrySendRequest();
		}

		private void Reset()
		{
			NotificationList = null;
			_notificationsOwner = null;
			IsReady = false;
		}

		private void TrySendRequest()
		{
			if (!IsNeedToUpdateNotifications)
			{
				return;
			}

			// If a list is held, it is dropped and IsReady goes false before the new request, so
			// listeners do not read the previous account's list as ready.
			ResetIfNeeded();
			var ctidTraderAccountId = CtIdTraderAccount.CtidTraderAccountId;
			
			var promise = _cIdCommunicator.SendRequestAsPromise(new ProtoCHNotificationsListReq
			{
				CtidTraderAccountId = ctidTraderAccountId,
			}).OnSuccess(OnSuccessResponseReceived);

			promise.OnFailure(OnFailureResponseReceived);
		}

		private static void OnFailureResponseReceived(PromiseResultWithResponse result)
		{
			_logger.Info("Failed to receive notification list. Reason: " + result.Error?.Description);
		}

		private void ResetIfNeeded()
		{
			if (this.IsNotReady())
			{
				return;
			}
			
			Reset();
		}

		private void OnSuccessResponseReceived(PromiseResultWithResponse response)
		{
			NotificationList = (IProtoCHNotificationsListRes)response.Response;
			// The owner recorded is the account that is current when the reply arrives.
			_notificationsOwner = CtIdTraderAccount;
			IsReady = true;
		}

		public void Dispose()
		{
			_cIdCommunicator.IsReadyChanged -= OnCIdCommunicatorIsReadyChanged;
			_currentTraderAccountProvider.CurrentTraderAccountChanged -= OnCurrentLinkedAccountInvalidated;
		}
	}
}
