namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// The colour configuration of the theme the UI thread currently shows.
	/// </summary>
	public interface IColorConfigurationForCurrentThemeUIThreadProvider
	{
		IChartColorConfiguration Configuration { get; }
	}
}
