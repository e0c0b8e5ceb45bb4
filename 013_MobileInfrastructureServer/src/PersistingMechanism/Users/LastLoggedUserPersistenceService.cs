/*
 * Old storage of each user's last trader login and broker name, kept in two dictionaries of a
 * lazily resolved memento. Setting writes both dictionaries but does not save. Deleting removes
 * both entries and starts a save without awaiting it.
 */
using System;
using Core.Container;
using Mobile.Domain.Persistence;
using Core.Tools.Extensions;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	[Obsolete("Use DesiredAccountStorage instead, this service is for migration only")]
	[Export(InstanceKind.Single, typeof(ILastLoggedUserPersistenceService))]
	public class LastLoggedUserPersistenceService : ILastLoggedUserPersistenceService
	{
		private readonly Lazy<LastLoggedUserMemento> _mementoLazy;
		private readonly Lazy<IPersistenceService> _persistenceServiceLazy;

		public LastLoggedUserPersistenceService(Lazy<LastLoggedUserMemento> mementoLazy, Lazy<IPersistenceService> persistenceServiceLazy)
		{
			_mementoLazy = mementoLazy;
			_persistenceServiceLazy = persistenceServiceLazy;
		}

		private LastLoggedUserMemento Memento => _mementoLazy.Value;

		/// <summary>
		/// Nothing is saved here; the new values stay in memory until some later save.
		/// </summary>
		public void SetLastLoggedTraderInfo(long cidUserId, string brokerName, long traderLogin)
		{
			Memento.LastLoggedAccountsPerCtid[cidUserId] = traderLogin;
			Memento.LastLoggedBrokerNamesPerCtid[cidUserId] = brokerName;
		}

		/// <summary>
		/// Returns null only when no login is stored for the user. The broker name is looked up
		/// separately and may be null, and the migrator then matches on the login alone.
		/// </summary>
		public (string? brokerName, long TraderLogin)? TryGetLastLoggedTraderInfo(long cidUserId)
		{
			if (!Memento.LastLoggedAccountsPerCtid.TryGetValue(cidUserId, out var traderLogin))
			{
				return null;
			}
			return (Memento.LastLoggedBrokerNamesPerCtid.GetItemOrDefault(cidUserId), traderLogin);
		}

		public void DeleteUserLastLoggedTraderInfo(long cidUserId)
		{
			// Removing a missing key does nothing, so deleting the data of an unknown user still
			// only triggers a save.
			Memento.LastLoggedAccountsPerCtid.Remove(cidUserId);
			Memento.LastLoggedBrokerNamesPerCtid.Remove(cidUserId);
			_persistenceServiceLazy.Value.SaveAsync("DeleteUserLastLoggedTraderInfo").IgnoreResult();
		}
	}
}
