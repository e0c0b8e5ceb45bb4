/*
 * Keeps the app's chosen culture name, persisting it in platform settings under "current.culture"
 * and applying it to the localized string resources. The name is read lazily from storage on first
 * access and then cached. When nothing is stored, callers get "en-US", although WasValueSet stays
 * false. A change updates the cache and storage, notifies main-thread listeners, and raises
 * CurrentCultureChangedByUser only for user-driven changes.
 * ChangeCurrentCultureNameWithoutApplying stores and notifies without applying, so the string
 * resources keep their old culture until ApplyCurrentCulture runs.
 */
using System;
using System.Globalization;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Core.Tools.Threading;
using Mobile.LocalizedStrings;
using Mobile.LocalizedStrings.Notifications;
using Mobile.LocalizedStrings.Symbols;

namespace Mobile.Infrastructure.Localization
{
    [Export(InstanceKind.Singleton, typeof(ICurrentCultureService))]
    public class CurrentCultureService : ICurrentCultureService
    {
        public const string DefaultCulture = "en-US";

        private readonly Event<ICurrentCultureChangedListener> _currentCultureChangedEvent;
        private readonly Lazy<IPlatformSpecificSettingsStorage> _platformSpecificSettingsStorage;
        private string _currentCulture;

        public CurrentCultureService(Lazy<IPlatformSpecificSettingsStorage> platformSpecificSettingsStorage)
        {
            _platformSpecificSettingsStorage = platformSpecificSettingsStorage;
            _currentCultureChangedEvent = new Event<ICurrentCultureChangedListener>(ThreadKind.Main, true);
        }

        public void ApplyCulture(string cultureName, CultureChangeType changeType)
        {
            // Applying first means listeners notified by the name change already see the switched
            // resources. If CultureInfo rejects the name, the exception stops the method before
            // anything is stored.
            Apply(cultureName);

            ChangeCurrentCultureName(cultureName, changeType);
        }

        public void ApplyCurrentCulture()
        {
            Apply(GetCachedCurrentCultureName());
        }

        public IEvent<ICurrentCultureChangedListener> CurrentCultureChangedEvent => _currentCultureChangedEvent;

        public event Action CurrentCultureChangedByUser;

        public void ChangeCurrentCultureNameWithoutApplying(string value)
        {
            ChangeCurrentCultureName(value, CultureChangeType.Programmatically);
        }

        /// <summary>
        /// Reads storage directly, bypassing both the cache and the "en-US" fallback, so it reports
        /// whether a name was ever persisted.
        /// </summary>
        public bool WasValueSet => GetCultureName() != null;

        public string GetCurrentCultureName()
        {
            return GetCachedCurrentCultureName();
        }

        public string GetShortCurrentCultureName()
        {
            var currentCultureName = GetCurrentCultureName();
            // For example, "en-US" gives "en", while a name without a hyphen such as "fr" is
            // returned whole.
            var indexOfMinus = currentCultureName.IndexOf('-');
            return indexOfMinus != -1
                       ? currentCultureName.Substring(0, indexOfMinus)
                       : currentCultureName;
        }

        private void ChangeCurrentCultureName(string value, CultureChangeType changeType)
        {
            _currentCulture = value;
            _platformSpecificSettingsStorage.Value.SetString("current.culture", value);
            _currentCultureChangedEvent.ForEachListener(listener => listener.OnCurrentCultureChanged());

            if (changeType == CultureChangeType.ByUser)
                CurrentCultureChangedByUser.Raise();
        }

        private string GetCachedCurrentCultureName()
        {
            // If storage holds nothing, the cache stays null and storage is read again on every
            // call until a name is set.
            if (_currentCulture == null)
            {
                _currentCulture = GetCultureName();
            }
            return _currentCulture ?? DefaultCulture;
        }

        private static void Apply(string cultureName)
        {
            // CultureInfo throws CultureNotFoundException for names it does not recognise, so
            // every caller passes that failure on.
            var cultureInfo = new CultureInfo(cultureName);
            MobileStrings.Culture = cultureInfo;
            MobileNotificationStrings.Culture = cultureInfo;
            SymbolsTranslations.Culture = cultureInfo;
        }

        private string GetCultureName()
        {
            return _platformSpecificSettingsStorage.Value.GetString("current.culture");
        }
    }
}
