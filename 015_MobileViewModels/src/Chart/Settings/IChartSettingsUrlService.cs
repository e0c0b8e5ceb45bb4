/*
 * Adds the chart settings parameters to an optional base URL and returns the outcome as a
 * GetUrlActionResult.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.CId.Configurations;

namespace Mobile.ViewModels.Chart.Settings;

public interface IChartSettingsUrlService
{
    GetUrlActionResult AddUrlParameters(string? baseUrl);
}
