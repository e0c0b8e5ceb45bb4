/*
 * Creates, on each call, an array of market-snapshot value view models for one panel.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Panels.Title.CurrentBar;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public interface IMarketSnapshotValuesFactory
    {
        IMarketSnapshotValueUIThreadViewModel[] Create(IPanelContext panelContext);
    }
}
