/*
 * A boolean chart option that adds nothing, typed for tick volume.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartTickVolumeOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
