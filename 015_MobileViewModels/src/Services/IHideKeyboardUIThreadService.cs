/*
 * Hides the soft keyboard.
 */
namespace Mobile.ViewModels.Services;

public interface IHideKeyboardUIThreadService
{
    void HideKeyboard();
}
