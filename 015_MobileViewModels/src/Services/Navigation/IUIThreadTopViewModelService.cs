using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// The screen on top of the back stack, as the UI thread sees it.
/// </summary>
public interface IUIThreadTopViewModelService
{
    INavigatableViewModel NavigatableViewModel { get; }
}
