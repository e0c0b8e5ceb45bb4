/*
 * Sign out menu item that adds nothing to the base menu item contract.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.SignOut
{
    public interface ISignOutMenuItemViewModel : IMenuItemViewModelBase
    {
    }
}
