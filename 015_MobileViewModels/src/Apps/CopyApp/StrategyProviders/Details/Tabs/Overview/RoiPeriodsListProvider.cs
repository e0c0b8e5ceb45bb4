/*
 * Exports this class, which declares no members, as IRoiPeriodsListProvider.
 */
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

[Export(InstanceKind.New, typeof(IRoiPeriodsListProvider))]
public class RoiPeriodsListProvider : IRoiPeriodsListProvider
{
}
