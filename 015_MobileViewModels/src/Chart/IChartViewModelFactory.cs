/*
 * Asynchronously creates a chart view model from its factory parameters.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart;

public interface IChartViewModelFactory
{
    Task<IChartViewModel> CreateAsyncInUiThread(
        ChartViewModelFactoryParameters chartViewModelFactoryParameters);
}
