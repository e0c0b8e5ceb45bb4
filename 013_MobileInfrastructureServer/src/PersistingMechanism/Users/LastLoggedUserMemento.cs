/*
 * Root memento holding two dictionaries keyed by the same user id: the last trader login and the
 * last broker name. The constructor fills both with empty dictionaries, so writes and lookups work
 * before any stored data exists.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	[Obsolete("Use TraderAccountsMemento instead, this memento is for migration only")]
	public class LastLoggedUserMemento : IRootMemento
	{
		public LastLoggedUserMemento()
		{
			LastLoggedAccountsPerCtid = new Dictionary<long, long>();
			LastLoggedBrokerNamesPerCtid = new Dictionary<long, string>();
		}

		public Dictionary<long, long> LastLoggedAccountsPerCtid { get; set; }
		public Dictionary<long, string> LastLoggedBrokerNamesPerCtid { get; set; }
	}
}
