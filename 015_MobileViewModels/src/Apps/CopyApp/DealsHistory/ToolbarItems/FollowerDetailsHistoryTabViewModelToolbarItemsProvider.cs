/*
 * Toolbar provider for the follower details history tab. It only forwards a factory for the
 * follower filter item to the base, which accepts it through Func covariance as a factory of the
 * general filter item interface.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using Core.Container;

    [Export(typeof(IFollowerDetailsHistoryTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
    public class FollowerDetailsHistoryTabViewModelToolbarItemsProvider: CopyDealsHistoryTabViewModelToolbarItemsProvider, IFollowerDetailsHistoryTabViewModelToolbarItemsProvider
    {
        public FollowerDetailsHistoryTabViewModelToolbarItemsProvider(System.Func<IFollowerDetailsHistoryFilterToolbarItemViewModel> copyHistoryFilterToolbarItemViewModelFactory) 
            : base(copyHistoryFilterToolbarItemViewModelFactory)
        {
        }
    }
}
