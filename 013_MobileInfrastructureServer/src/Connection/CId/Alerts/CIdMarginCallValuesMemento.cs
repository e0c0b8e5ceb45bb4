/*
 * Persistable root state mapping each alert type to its last stored margin level threshold.
 */
using System.Collections.Generic;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	public class CIdMarginCallValuesMemento : IStorableMemento, IRootMemento
	{
		public Dictionary<EmailAlertType, decimal> MarginCallValues { get; set; } = new Dictionary<EmailAlertType, decimal>();
	}
}
