/*
 * Maps margin-call alert indexes 1 to 3 to a name, a default level and an alert type, with the
 * allowed indexes and their levels held in one static table.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(IMarginCallAlertLevelsProvider))]
	public class MarginCallAlertLevelsProvider : IMarginCallAlertLevelsProvider
	{
		public string GetNameByIndex(int index)
		{
			return $"MC_{index}";
		}

		public decimal GetDefaultLevelByIndex(int index)
		{
			// An index outside 1 to 3 throws KeyNotFoundException.
			return _defaultLevelByIndex[index];
		}

		public IEnumerable<int> GetAllowedIndexes()
		{
			return _defaultLevelByIndex.Keys;
		}

		public EmailAlertType GetEmailAlertTypeByIndex(int index)
		{
			// The cast applies to index before 60 is added, so index 1 gives the alert type whose
			// underlying value is 61.
			return (EmailAlertType)index + 60;
		}

		private static readonly Dictionary<int, decimal> _defaultLevelByIndex = new()
		{
			{ 1, 500 },
			{ 2, 100 },
			{ 3, 50 }
		};
	}
}
