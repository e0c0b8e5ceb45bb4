/*
 * Listener notified when the current culture changes.
 */
namespace Mobile.Domain.Localization;

public interface ICurrentCultureChangedListener
{
    void OnCurrentCultureChanged();
}
