/*
 * Declares one parameterless void ApplyCultureSettingsToAllThreads method.
 */
namespace Mobile.Infrastructure.Localization
{
    public interface IMobileLocalizationService
    {
        void ApplyCultureSettingsToAllThreads();
    }
}
