/*
 * A boolean chart option with no extra members, typed for price alerts.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartPriceAlertsOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
