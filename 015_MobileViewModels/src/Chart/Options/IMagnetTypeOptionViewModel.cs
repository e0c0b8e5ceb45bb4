/*
 * A list chart option with no extra members, typed for the magnet mode.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IMagnetTypeOptionViewModel : IChartListOptionViewModel
    {
    }
}
