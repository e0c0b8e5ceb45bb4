namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// How a protection line of a trade on the chart is shown, given whether the trade is selected
	/// and whether the protection exists and may be changed.
	/// </summary>
	public enum ProtectionViewModelState
	{
		NotExistedNotVisible,
		NotExistedVisible,
		ExistedVisible,
		Dragging,
		InvalidExpanded
	}
}
