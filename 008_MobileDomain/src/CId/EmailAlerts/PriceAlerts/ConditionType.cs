namespace Mobile.Domain.CId.EmailAlerts.PriceAlerts;

public enum ConditionType
{
	/// <summary>
	/// Values are explicit, so reordering members keeps their numbers stable.
	/// </summary>
	GreaterOrEqual = 0,
	LessOrEqual = 1
}
