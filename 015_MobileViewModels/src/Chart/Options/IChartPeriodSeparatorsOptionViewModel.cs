/*
 * A boolean chart option that adds nothing, typed apart for period separators.
 */
namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartPeriodSeparatorsOptionViewModel : IChartBooleanOptionViewModel
    {
    }
}
