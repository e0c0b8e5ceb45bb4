/*
 * Navigatable view model that handles the back press itself.
 */
namespace Mobile.ViewModels.Base;

public interface IDroidSpecificCustomBackPressedHandlerViewModel : INavigatableViewModel
{
    void HandleBackPressed();
}
