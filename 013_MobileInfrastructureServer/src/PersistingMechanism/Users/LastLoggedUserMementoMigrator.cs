/*
 * Moves one user's last-logged trader info from the old per-user storage to the new store of a
 * single trader account id. It looks for an account in the given list whose login matches the
 * stored login, and whose broker name also matches when one was stored. It saves that account's
 * CtidTraderAccountId and then deletes the old entry. When there are no accounts, no old data or
 * no matching account, the method returns early and leaves the old data as it is, so a later call
 * can try again.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.User;
using static Core.Tools.Application.Instrumentation.Log.LoggerFactory;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	[Export(InstanceKind.Single, typeof(ILastLoggedUserMementoMigrator))]
	public class LastLoggedUserMementoMigrator : ILastLoggedUserMementoMigrator
	{
		private static readonly Core.Tools.Application.Instrumentation.Log.ILogger _logger = GetClassLogger("LastLoggedUserMementoMigrator");

		private readonly ILastLoggedInCidAccountPersistenceService _lastLoggedInCidAccountPersistenceService;
		private readonly ILastLoggedUserPersistenceService _lastLoggedUserPersistenceService;

		public LastLoggedUserMementoMigrator(ILastLoggedUserPersistenceService lastLoggedUserPersistenceService,
											 ILastLoggedInCidAccountPersistenceService lastLoggedInCidAccountPersistenceService)
		{
			_lastLoggedUserPersistenceService = lastLoggedUserPersistenceService;
			_lastLoggedInCidAccountPersistenceService = lastLoggedInCidAccountPersistenceService;
		}

		public void MigrateToCidReaderAccountIdMementoIfNeeded(IEnumerable<ICIdTraderAccount> accounts,
															   long userId)
		{
			// Turns the accounts into a list once, because they are read both by Any and by the
			// later search.
			var accountsList = accounts.ToList();
			if (!accountsList.Any())
			{
				_logger.Info("No accounts to migrate");
				return;
			}

			var lastLoggedTraderInfo = _lastLoggedUserPersistenceService.TryGetLastLoggedTraderInfo(userId);
			if (lastLoggedTraderInfo is null)
			{
				_logger.Info($"No last logged account data for user {userId} found");
				return;
			}

			ICIdTraderAccount? matchingAccount;
			var (brokerName, traderLogin) = lastLoggedTraderInfo.Value;
			// When no broker name was stored, only the login is compared. If several accounts
			// share that login, the first one in list order is chosen.
			if (brokerName is null)
			{
				matchingAccount = accountsList.FirstOrDefault(account => account.TraderLogin == traderLogin);
			}
			else
			{
				matchingAccount = accountsList.FirstOrDefault(account => account.TraderLogin == traderLogin && account.BrokerName == brokerName);
			}
			
			if (matchingAccount is null)
			{
				_logger.Info($"No account found for user {userId} with login {lastLoggedTraderInfo.Value.TraderLogin} and broker {lastLoggedTraderInfo.Value.brokerName}");
				return;
			}
			
			// The new value is written before the old entry is deleted, so if the write throws,
			// the old data is still there.
			_lastLoggedInCidAccountPersistenceService.SetLastCtidAccountId(matchingAccount.CtidTraderAccountId);
			_lastLoggedUserPersistenceService.DeleteUserLastLoggedTraderInfo(userId);
			_logger.Info($"Migrated successfully last logged account data for user {userId} to new storage");
		}
	}
}
