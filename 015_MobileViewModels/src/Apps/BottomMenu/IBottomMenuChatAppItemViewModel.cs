namespace Mobile.ViewModels.Apps.BottomMenu;

/// <summary>
/// Bottom menu button of the chat app.
/// </summary>
public interface IBottomMenuChatAppItemViewModel : IBottomMenuAppItemViewModel
{
}
