/*
 * Narrows the history toolbar items provider to the main history tab, adding no members.
 */
namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IMainHistoryTabViewModelToolbarItemsProvider : IHistoryTabViewModelToolbarItemsProvider
    {
    }
}
