/*
 * Supplies report-reason item view models for a given plugin and names the reasons; Dislike comes
 * first, so it is value zero and default(PluginReportReason).
 */
using System.Collections.Generic;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

public interface IPluginReportReasonListProvider
{
    IEnumerable<IPluginReportReasonListItemViewModel> GetReasonItems(IPluginInfo pluginInfo);
}

public enum PluginReportReason
{
    Dislike,
    Bullying,
    Suicide,
    Violence,
    RestrictedItems,
    SexualContent,
    Scam,
    FalseInformation,
    Other,
}
