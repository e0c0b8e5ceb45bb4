/*
 * Turns the culture name stored by the culture service into a CultureInfo and keeps the last one
 * built. As a singleton, every caller shares that cache.
 */
using System.Globalization;
using Core.Container;
using Core.Tools.Localization;
using Mobile.Domain.Localization;

namespace Mobile.Infrastructure.Localization
{
    /// <summary>
    /// Gives the culture named by ICurrentCultureService. The CultureInfo is created again only
    /// when the stored culture name changes.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICurrentCultureProvider))]
    public class CurrentCultureProvider : ICurrentCultureProvider
    {
        private readonly ICurrentCultureService _currentCultureService;
        /// <summary>
        /// Null until the first read; after that it holds the culture built for the last name seen.
        /// </summary>
        private CultureInfo _currentCulture;

        public CurrentCultureProvider(ICurrentCultureService currentCultureService)
        {
            _currentCultureService = currentCultureService;
        }

        public CultureInfo CurrentCulture
        {
            get
            {
                var cultureName = _currentCultureService.GetCurrentCultureName();
                // The field is read once into a local, so the check and the return use the same
                // instance even if another read replaces the field meanwhile.
                var currentCulture = _currentCulture;
                // Example: the cache holds "fr-FR" and the service now returns "de-DE", so a new
                // culture is built. The same name again returns the cached object.
                if (currentCulture == null || currentCulture.Name != cultureName)
                {
                    // A name that CultureInfo does not accept throws here, and the exception
                    // reaches the caller of the getter.
                    currentCulture = new CultureInfo(cultureName);
                    _currentCulture = currentCulture;
                }

                return currentCulture;
            }
        }
    }
}
