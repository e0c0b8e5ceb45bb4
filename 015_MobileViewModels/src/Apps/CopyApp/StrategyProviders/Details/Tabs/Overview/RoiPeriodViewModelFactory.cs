/*
 * Creates RoiPeriodViewModel instances and supplies the injected command factory, so callers pass
 * only the period and the selection context. Entries that should select exclusively of one another
 * must receive the same context instance.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

[Export(InstanceKind.New, typeof(IRoiPeriodViewModelFactory))]
public class RoiPeriodViewModelFactory: IRoiPeriodViewModelFactory
{
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public RoiPeriodViewModelFactory(IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    public IRoiPeriodViewModel Create(StrategyRoiPeriod period, IContext<StrategyRoiPeriod> selectedRoiPeriodContext)
    {
        return new RoiPeriodViewModel(period, selectedRoiPeriodContext, _mobileRelayCommandFactory);
    }
}
