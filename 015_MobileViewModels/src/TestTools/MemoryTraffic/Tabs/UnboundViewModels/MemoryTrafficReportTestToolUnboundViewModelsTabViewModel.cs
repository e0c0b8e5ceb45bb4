/*
 * Placeholder tab for unbound view models. It supplies a title, an analytic screen id, and a
 * constant text in place of real data.
 */
using Core.Container;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.UnboundViewModels;

[Export(InstanceKind.Transient, typeof(IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel))]
public sealed class MemoryTrafficReportTestToolUnboundViewModelsTabViewModel : TabViewModel, IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel
{
    public override string AnalyticScreenId => "MemoryTrafficReportTestToolUnboundViewModelsTab";

    public override string Title => "Unbound VMs";

    public string UnboundViewModels => "UnboundViewModels placeholder";
}
