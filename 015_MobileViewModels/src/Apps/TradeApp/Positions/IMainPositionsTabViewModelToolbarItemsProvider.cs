/*
 * Marks the toolbar items provider of the main positions tab and adds no members.
 */
namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public interface IMainPositionsTabViewModelToolbarItemsProvider : IPositionsTabViewModelToolbarItemsProvider
{
}
