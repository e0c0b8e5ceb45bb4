namespace Mobile.ViewModels.Apps;

/// <summary>
/// An app screen that can hide the app menus while, e.g., a text field is being edited.
/// </summary>
public interface IAppViewModelWithDynamicMenus : IAppViewModel
{
    bool HideMenus { get; }
}
