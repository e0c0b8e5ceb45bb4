namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen that opens inside the app the user is in, instead of switching to another app.
/// </summary>
public interface IPageViewModelShownInCurrentApp : INavigatableViewModel
{
}
