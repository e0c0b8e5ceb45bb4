/*
 * A boolean chart option with no extra members, typed for positions.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartPositionsOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
