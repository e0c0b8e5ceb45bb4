using System.Threading.Tasks;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Plugins.ReportPlugin;

namespace Mobile.ViewModels.Services.Plugin;

public interface IPluginReportService
{
    /// <summary>
    /// Sends the user's report about a plugin with the reason the user picked.
    /// </summary>
    Task SendReportAsync(IPluginInfo pluginInfo, PluginReportReason reportReason);
}
