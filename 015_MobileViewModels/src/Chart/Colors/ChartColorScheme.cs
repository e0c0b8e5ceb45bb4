namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// A named set of chart colours; each exists in a light and a dark variant.
	/// </summary>
	public enum ChartColorScheme
	{
		Default
	}
}
