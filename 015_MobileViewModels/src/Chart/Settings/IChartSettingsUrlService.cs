using Mobile.Domain.CId.Configurations;

namespace Mobile.ViewModels.Chart.Settings;

public interface IChartSettingsUrlService
{
    GetUrlActionResult AddUrlParameters(string? baseUrl);
}
