using Core.Container;
using Mobile.Domain.Chart.Settings;

namespace Mobile.ViewModels.Monitors;

/// <summary>
/// Answers the web views' requests for the chart settings with the current ones.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IGetChartSettingsMonitor))]
public sealed class GetChartSettingsMonitor : IGetChartSettingsMonitor
{
    public GetChartSettingsMonitor(IChartSettingsMediator chartSettingsMediator, IChartSettingsTranslationService chartSettingsTranslationService)
    {
        chartSettingsMediator.RegisterGetChartSettingsHandler(chartSettingsTranslationService.GetCurrentChartSettings);
    }
}
