/*
 * Keeps the last trader account id in the injected memento. Setting the id updates the memento and
 * starts a save without awaiting it. Getting the id reads the value in memory. The persistence
 * service is resolved lazily, on the first set.
 */
using System;
using Core.Container;
using Mobile.Domain.Persistence;
using Mobile.Domain.User;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	[Export(InstanceKind.Single, typeof(ILastLoggedInCidAccountPersistenceService))]
	public class LastLoggedInCidAccountPersistenceService : ILastLoggedInCidAccountPersistenceService
	{
		private readonly LastLoggedInAccountMemento _memento;
		private readonly Lazy<IPersistenceService> _persistenceServiceLazy;

		public LastLoggedInCidAccountPersistenceService(LastLoggedInAccountMemento memento, Lazy<IPersistenceService> persistenceServiceLazy)
		{
			_memento = memento;
			_persistenceServiceLazy = persistenceServiceLazy;
			_persistenceServiceLazy = persistenceServiceLazy;
		}

		public void SetLastCtidAccountId(long? ctidTraderAccountId)
		{
			_memento.CtidTraderAccountId = ctidTraderAccountId;
			// IgnoreResult drops the save's outcome, so a failed save is not reported here. A null
			// id is stored and saved like any other value.
			_persistenceServiceLazy.Value.SaveMementoAsync<LastLoggedInAccountMemento>().IgnoreResult();
		}

		public long? GetLastCtidAccountId()
		{
			return _memento.CtidTraderAccountId;
		}
	}
}
