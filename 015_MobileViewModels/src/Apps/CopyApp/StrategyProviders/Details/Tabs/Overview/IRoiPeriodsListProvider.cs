/*
 * Declares no members; only the type itself can be requested.
 */
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IRoiPeriodsListProvider
{
}
