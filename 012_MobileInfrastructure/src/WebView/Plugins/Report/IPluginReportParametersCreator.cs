/*
 * Turns plugin info and a chosen report reason into upload parameters for a plugin report.
 */
using Mobile.Domain.Plugin;
using Mobile.Infrastructure.Api.UploadingParameters;
using Mobile.ViewModels.Plugins.ReportPlugin;
using System.Collections.Generic;

namespace Mobile.Infrastructure.WebView.Plugins.Report
{
    public interface IPluginReportParametersCreator
    {
        IEnumerable<IUploadParameter> CreateReportParameters(IPluginInfo pluginInfo, PluginReportReason reportReason);
    }
}
