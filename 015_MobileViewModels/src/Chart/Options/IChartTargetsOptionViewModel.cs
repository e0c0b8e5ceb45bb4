/*
 * A boolean chart option with no members of its own, typed for targets.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartTargetsOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
