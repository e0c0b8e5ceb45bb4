namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen that stays usable while the app has no server connection.
/// </summary>
public interface IConnectionIndependentPageViewModel : INavigatableViewModel
{
}
