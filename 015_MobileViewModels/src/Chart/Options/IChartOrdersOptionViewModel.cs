/*
 * A boolean chart option with no members of its own, typed for orders.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartOrdersOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
