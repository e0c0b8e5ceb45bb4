/*
 * A navigatable, titled bottom sheet with an analytic screen id that lists the reasons a plugin
 * can be reported for.
 */
using System.Collections.Generic;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

public interface IPluginReportBottomSheetViewModel : IBottomSheetViewModel, INavigatableViewModel, ITitleProvider, IAnalyticIdProvider
{
    IEnumerable<IPluginReportReasonListItemViewModel> ReportReasonItems { get; }
}
