using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.CloseScreen;

/// <summary>
/// Closes one screen: the view model given to Initialize.
/// </summary>
public interface ICloseScreenService
{
    void Initialize(INavigatableViewModel navigatableViewModel);

    void Close();
}
