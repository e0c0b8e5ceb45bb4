/*
 * Describes margin call alert slots by index: name, default level and alert type, plus the allowed
 * indexes.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.CId.EmailAlerts;

public interface IMarginCallAlertLevelsProvider
{
	string GetNameByIndex(int index);

	decimal GetDefaultLevelByIndex(int index);

	IEnumerable<int> GetAllowedIndexes();

	EmailAlertType GetEmailAlertTypeByIndex(int index);
}
