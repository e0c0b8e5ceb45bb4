namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// The colour a stop loss or take profit line on the chart is drawn with.
	/// </summary>
	public enum ProtectionColor
	{
		Disabled,
		ReadyToCreate,
		BuyDirection,
		SellDirection
	}
}
