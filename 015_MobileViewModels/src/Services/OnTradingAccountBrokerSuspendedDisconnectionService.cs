/*
 * Disconnects when the broker of the current trader account is reported as suspended. The base
 * class tracks the account, calls ShouldDisconnect on each account update, and performs the
 * disconnection from the server and CId.
 */
using Core.Container;
using Mobile.Domain.Broker;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.User;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IOnTradingAccountBrokerSuspendedDisconnectionService))]
	public class OnTradingAccountBrokerSuspendedDisconnectionService :
		OnTradingAccountDisableServiceBase,
		IOnTradingAccountBrokerSuspendedDisconnectionService
	{
		private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;

		public OnTradingAccountBrokerSuspendedDisconnectionService(
			IConnectionManager connectionManager,
			ICurrentTraderAccountProvider currentTraderAccountProvider,
			IBrokerIsSuspendedProvider brokerIsSuspendedProvider
			) : base(currentTraderAccountProvider, connectionManager)
		{
			_brokerIsSuspendedProvider = brokerIsSuspendedProvider;
		}

		/// <summary>
		/// The suspension is looked up by the account's broker name each time the watched account
		/// updates.
		/// </summary>
		protected override bool ShouldDisconnect(ICIdTraderAccount currentAccount) =>
			_brokerIsSuspendedProvider.IsSuspended(currentAccount.BrokerName);
	}
}
