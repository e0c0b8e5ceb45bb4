namespace Mobile.Domain.CId.EmailAlerts.PriceAlerts;

public enum ConditionType
{
	/// <summary>
	/// Values are explicit, so reordering members keeps their numbers stable.
	/// </summary>
	GreaterOrEqual = 0,
	LessOrEqual = 1,
	GreaterThanOrEqualTo = GreaterOrEqual,
	LessThanOrEqualTo = LessOrEqual,

	/// <summary>
	/// Alert when the price rises to the level (the duplicate of such an alert is placed above it).
	/// </summary>
	GreaterThan = GreaterOrEqual,
	Higher = GreaterOrEqual,
	Lower = LessOrEqual,
	CrossTo = GreaterOrEqual,
	CrossingFrom = LessOrEqual
}
