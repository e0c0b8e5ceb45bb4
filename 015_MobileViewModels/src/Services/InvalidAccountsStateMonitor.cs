/*
 * Watches trader-account update events from the all-brokers account repository and acts on the
 * connection manager. When a change other than Added leaves no loginable linked accounts, it drops
 * the CId connection. Otherwise it asks the connection manager to reconnect for the changed
 * account, but only when the change is a modification or the account's broker needs account
 * confirmation. The handler is attached in the constructor and detached in Dispose.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IInvalidAccountsStateMonitor))]
	public class InvalidAccountsStateMonitor : IInvalidAccountsStateMonitor
	{
		private readonly IAccountConfirmationRequiredCheckService _accountConfirmationRequiredCheckService;

		private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;

		private readonly IConnectionManager _connectionManager;

		private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

		public InvalidAccountsStateMonitor(IConnectionManager connectionManager,
			IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
			ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
			IAccountConfirmationRequiredCheckService accountConfirmationRequiredCheckService)
		{
			_connectionManager = connectionManager;
			_accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
			_loginableLinkedAccountRepository = loginableLinkedAccountRepository;
			_accountConfirmationRequiredCheckService = accountConfirmationRequiredCheckService;

			// Events are handled from the moment of construction; Dispose removes this same
			// handler.
			_accountsFromAllBrokersRepository.TraderAccountUpdateEventProcessed += OnTraderAccountUpdateEventProcessed;
		}

		private void OnTraderAccountUpdateEventProcessed(ProtoCHTraderAccountUpdateEvent updateEvent)
		{
			// Added events skip this check, so an Added event never disconnects, even when the
			// loginable list is empty. For example, a Removed event that leaves zero loginable
			// accounts disconnects and stops here.
			if (updateEvent.Action != ProtoCHTraderAccountUpdateAction.Added &&
				_loginableLinkedAccountRepository.Accounts.Count == 0)
			{
				_connectionManager.DisconnectFromCId(DisconnectReason.Failure);
				return;
			}

			// Either condition is enough: a Modified event always leads to the reconnect call,
			// while any other action does only when the account's OAuthBroker requires
			// confirmation.
			var needToReconnect = updateEvent.Action == ProtoCHTraderAccountUpdateAction.Modified
				|| _accountConfirmationRequiredCheckService.IsAccountConfirmationRequired(updateEvent.CtidTraderAccount.OAuthBroker);

			if (needToReconnect)
			{
				_connectionManager.ReconnectToAnotherAccountIfNeeded(updateEvent.CtidTraderAccount.CtidTraderAccountId);
			}
		}

		public void Dispose()
		{
			_accountsFromAllBrokersRepository.TraderAccountUpdateEventProcessed -= OnTraderAccountUpdateEventProcessed;
		}
	}
}
