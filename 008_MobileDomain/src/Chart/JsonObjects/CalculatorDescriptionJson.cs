namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Values follow declaration order: Risk is 0, Reward 1, Size 2.
/// </summary>
public enum RiskRewardCalculationMode
{
	Risk,
	Reward,
	Size,

	/// <summary>
	/// Other names of the members above, as the risk/reward drawing code spells them.
	/// </summary>
	RiskMode = Risk,
	RewardMode = Reward,
	SizeMode = Size,
	PositionOutcome = Risk,
	RiskReward = Reward,
	Distance = Size
}

public enum RiskRewardProfitType
{
	Cash,
	Equity,
	Balance,

	/// <summary>
	/// A fixed money amount, as the risk/reward calculation spells Cash.
	/// </summary>
	USD = Cash
}
