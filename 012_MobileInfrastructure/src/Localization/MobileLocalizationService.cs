/*
 * Copies the provider's current culture into both the default thread culture and the default UI
 * culture.
 */
using System.Globalization;
using Core.Container;
using Core.Tools.Localization;

namespace Mobile.Infrastructure.Localization
{
    [Export(InstanceKind.Singleton, typeof(IMobileLocalizationService))]
    public class MobileLocalizationService : IMobileLocalizationService
    {
        private readonly ICurrentCultureProvider _currentCultureProvider;

        public MobileLocalizationService(ICurrentCultureProvider currentCultureProvider)
        {
            _currentCultureProvider = currentCultureProvider;
        }

        /// <summary>
        /// These defaults affect threads that have not set their own culture. Being virtual, this
        /// method can be replaced by subclasses.
        /// </summary>
        public virtual void ApplyCultureSettingsToAllThreads()
        {
            CultureInfo.DefaultThreadCurrentCulture = _currentCultureProvider.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = _currentCultureProvider.CurrentCulture;
        }
    }
}
