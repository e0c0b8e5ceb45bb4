
/*
 * Declares a callback that is run when the current culture changes.
 */
namespace Mobile.Infrastructure.Localization
{
    public interface ILanguageSwitchHandler
    {
        void OnCurrentCultureChanged();
    }
}
