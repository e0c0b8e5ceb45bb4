/*
 * Analytics event for an account switch that carries a trader id and environment, plus an item id
 * and item type set only by the four-argument constructor.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record MobileAccountSwitchedAnalyticEvent : IAnalyticLoggedInEvent
{
	/// <summary>
	/// Chains to the two-argument constructor first, then sets the item fields.
	/// </summary>
	public MobileAccountSwitchedAnalyticEvent(
		long? traderId,
		string environment,
		long? itemId,
		string analyticItemType)
		: this(traderId, environment)
	{
		ItemId = itemId;
		AnalyticItemType = analyticItemType;
	}

	/// <summary>
	/// Leaves ItemId and AnalyticItemType null.
	/// </summary>
	public MobileAccountSwitchedAnalyticEvent(
		long? traderId,
		string environment)
	{
		TraderId = traderId;
		Environment = environment;
	}

	public long? ItemId { get; }
	public string AnalyticItemType { get; }

	public long? TraderId { get; }
	public string Environment { get; }
}
