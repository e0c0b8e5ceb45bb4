/*
 * A menu separator with nothing beyond the base menu item contract.
 */
namespace Mobile.ViewModels.Apps.Menu.Items
{
    public interface IMenuSeparatorViewModel : IMenuItemViewModelBase
    {
    }
}
