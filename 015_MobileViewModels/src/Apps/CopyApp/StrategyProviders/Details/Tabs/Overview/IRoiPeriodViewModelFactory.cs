/*
 * Creates a period view model; each call receives the context that holds the currently selected
 * period.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IRoiPeriodViewModelFactory
{
    IRoiPeriodViewModel Create(StrategyRoiPeriod period, IContext<StrategyRoiPeriod> selectedRoiPeriodContext);
}
