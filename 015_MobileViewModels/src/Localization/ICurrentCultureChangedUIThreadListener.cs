/*
 * Receives a callback on the UI thread after the current culture has changed, so the implementer
 * can refresh localized text.
 */
namespace Mobile.ViewModels.Localization;

public interface ICurrentCultureChangedUIThreadListener
{
    void OnCurrentCultureChangedInUIThread();
}
