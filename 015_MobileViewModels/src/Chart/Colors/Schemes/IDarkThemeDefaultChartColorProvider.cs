
/*
 * A marker for the dark theme default palette provider.
 */
namespace Mobile.ViewModels.Chart.Colors.Schemes;

public interface IDarkThemeDefaultChartColorProvider : IChartColorProvider
{
}
