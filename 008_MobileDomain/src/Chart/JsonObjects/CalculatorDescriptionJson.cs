namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Values follow declaration order: Risk is 0, Reward 1, Size 2.
/// </summary>
public enum RiskRewardCalculationMode
{
	Risk,
	Reward,
	Size
}

public enum RiskRewardProfitType
{
	Cash,
	Equity,
	Balance
}
