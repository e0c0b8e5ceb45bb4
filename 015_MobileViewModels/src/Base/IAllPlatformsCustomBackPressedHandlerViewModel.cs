namespace Mobile.ViewModels.Base;

/// <summary>
/// On every platform, implementers handle the back press themselves through HandleBackPressed.
/// </summary>
public interface IAllPlatformsCustomBackPressedHandlerViewModel : INavigatableViewModel
{
    void HandleBackPressed();
}
