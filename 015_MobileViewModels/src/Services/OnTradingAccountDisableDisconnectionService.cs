/*
 * Uses the shared base class to disconnect once the current trader account's access rights become
 * cancel-only.
 */
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.User;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IOnTradingAccountDisableDisconnectionService))]
	public class OnTradingAccountDisableDisconnectionService :
		OnTradingAccountDisableServiceBase,
		IOnTradingAccountDisableDisconnectionService
	{
		public OnTradingAccountDisableDisconnectionService(
			IConnectionManager connectionManager,
			ICurrentTraderAccountProvider currentTraderAccountProvider
			) : base(currentTraderAccountProvider, connectionManager)
		{
		}

		/// <summary>
		/// Only CancelOnly triggers a disconnect; any other access rights value keeps the
		/// connection.
		/// </summary>
		protected override bool ShouldDisconnect(ICIdTraderAccount currentAccount) =>
			currentAccount.AccountAccessRights == AccountAccessRights.CancelOnly;
	}
}
