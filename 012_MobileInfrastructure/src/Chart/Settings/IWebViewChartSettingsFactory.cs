/*
 * Declares a parameterless factory that returns a ChartSettingsRootDto.
 */
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Domain.Chart.Settings;

namespace Mobile.Infrastructure.Chart.Settings
{
    public interface IWebViewChartSettingsFactory
    {
        ChartSettingsRootDto Create();
    }
}
