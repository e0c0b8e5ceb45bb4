using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation;

public interface IViewModelInitializationService
{
    /// <summary>
    /// Hands the navigation parameter to a view model that takes one.
    /// </summary>
    void Initialize(INavigatableViewModel viewModel, object parameter);

    /// <summary>
    /// Initializes a view model that is already in the back stack again; false when it does not
    /// allow that.
    /// </summary>
    bool ReinitializeIfPossible(INavigatableViewModel viewModel, object parameter);
}
