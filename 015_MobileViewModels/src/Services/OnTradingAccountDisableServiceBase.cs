/*
 * Follows the current trader account and subscribes to its Updated event. On each update it asks
 * the subclass, through ShouldDisconnect, whether to drop both the server and CId connections.
 * Only one account is subscribed at a time: switching to another account moves the handler, while
 * a null account leaves the previous subscription in place.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.User;

namespace Mobile.ViewModels.Services
{
	public abstract class OnTradingAccountDisableServiceBase : IDisposable
	{
		private readonly IConnectionManager _connectionManager;

		private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

		private ICIdTraderAccount _currentAccount;

		protected OnTradingAccountDisableServiceBase(
			ICurrentTraderAccountProvider currentTraderAccountProvider,
			IConnectionManager connectionManager)
		{
			_currentTraderAccountProvider = currentTraderAccountProvider;
			_connectionManager = connectionManager;

			_currentTraderAccountProvider.CurrentTraderAccountChanged += SetCurrentAccount;
			SetCurrentAccount();
		}

		private void SetCurrentAccount()
		{
			var account = _currentTraderAccountProvider.CurrentTraderAccount;

			// A null account is ignored, so the last account stays watched; the same account is
			// never subscribed twice.
			if (account == null || account == _currentAccount)
			{
				return;
			}

			if (_currentAccount != null)
			{
				_currentAccount.Updated -= OnCurrentAccountUpdated;
			}

			_currentAccount = account;
			_currentAccount.Updated += OnCurrentAccountUpdated;
		}

		private void OnCurrentAccountUpdated()
		{
			if (_currentAccount == null)
			{
				return;
			}

			if (ShouldDisconnect(_currentAccount))
			{
				// Unsubscribes first so further updates cannot trigger a second disconnect; the
				// account is kept, so coming back to it after the reconnection does not subscribe again.
				_currentAccount.Updated -= OnCurrentAccountUpdated;

				// The server is disconnected before CId, both with the Failure reason.
				_connectionManager.DisconnectFromServer(DisconnectReason.Failure);
				_connectionManager.DisconnectFromCId(DisconnectReason.Failure);
			}
		}

		public void Dispose()
		{
			_currentTraderAccountProvider.CurrentTraderAccountChanged -= SetCurrentAccount;
			if (_currentAccount != null)
			{
				_currentAccount.Updated -= OnCurrentAccountUpdated;
			}
		}

		/// <summary>
		/// Called on each update of the watched account; returning true disconnects both
		/// connections.
		/// </summary>
		protected abstract bool ShouldDisconnect(ICIdTraderAccount currentAccount);
	}
}
