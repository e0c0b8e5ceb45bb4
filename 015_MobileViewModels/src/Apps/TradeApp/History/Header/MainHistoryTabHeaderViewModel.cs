using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.History.Header
{
    /// <summary>
    /// The header above the main trade history list. The realized profit and the filter caption
    /// it sits over are the tab's own properties, so it carries nothing of its own yet.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(IMainHistoryTabHeaderViewModel))]
    public class MainHistoryTabHeaderViewModel : ViewModel, IMainHistoryTabHeaderViewModel
    {
    }
}
