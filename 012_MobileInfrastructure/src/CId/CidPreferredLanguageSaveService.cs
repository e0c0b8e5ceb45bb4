using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Storage;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;

namespace Mobile.Infrastructure.CId
{
    /// <summary>
    /// Keeps the app language and the preferred language of the cTrader ID profile in step. While
    /// no language was chosen on this device, a supported language of the profile is applied.
    /// Otherwise the app language is written to the profile when the two differ, and again each
    /// time the user picks another language.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICidPreferredLanguageSaveService))]
    public class CidPreferredLanguageSaveService : ICidPreferredLanguageSaveService
    {
        private static readonly ILogger Logger = LoggerFactory.GetClassLogger("CidPreferredLanguageSaveService");

        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ILanguageRepository _languageRepository;
        private readonly Lazy<ICidProfileUpdateService> _cidProfileUpdateServiceLazy;
        private bool _isStarted;

        public CidPreferredLanguageSaveService(
            ICIdLoggedInUserService cIdLoggedInUserService,
            ICurrentCultureService currentCultureService,
            ILanguageRepository languageRepository,
            Lazy<ICidProfileUpdateService> cidProfileUpdateServiceLazy)
        {
            _cIdLoggedInUserService = cIdLoggedInUserService;
            _currentCultureService = currentCultureService;
            _languageRepository = languageRepository;
            _cidProfileUpdateServiceLazy = cidProfileUpdateServiceLazy;
        }

        public void StartLoadingLanguageFromProfileIfRequired()
        {
            if (_isStarted)
            {
                return;
            }

            _isStarted = true;
            _cIdLoggedInUserService.LoggedIn += OnLoggedIn;
            _currentCultureService.CurrentCultureChangedByUser += OnCurrentCultureChangedByUser;

            // A user who is already logged in gets no LoggedIn event any more.
            var loggedInUser = _cIdLoggedInUserService.LoggedInUser;
            if (loggedInUser != null)
            {
                SyncLanguage(loggedInUser);
            }
        }

        private void OnLoggedIn(CIdLoggedInEventArgs args)
        {
            SyncLanguage(args.UserProfile);
        }

        private void OnCurrentCultureChangedByUser()
        {
            if (_cIdLoggedInUserService.LoggedInUser != null)
            {
                SaveCurrentLanguageToProfile();
            }
        }

        private void SyncLanguage(ICIdUserProfile userProfile)
        {
            if (userProfile == null)
            {
                return;
            }

            var profileLanguageCode = userProfile.PreferredLanguage;
            if (!_currentCultureService.WasValueSet
                && !string.IsNullOrEmpty(profileLanguageCode)
                && _languageRepository.TryGetLanguageByCode(profileLanguageCode, out var profileLanguage))
            {
                if (profileLanguage.CultureName != _currentCultureService.GetCurrentCultureName())
                {
                    _currentCultureService.ApplyCulture(profileLanguage.CultureName, CultureChangeType.Automatically);
                }

                return;
            }

            if (!string.Equals(profileLanguageCode, GetCurrentLanguageCode(), StringComparison.OrdinalIgnoreCase))
            {
                SaveCurrentLanguageToProfile();
            }
        }

        private string GetCurrentLanguageCode()
        {
            return _languageRepository.TryGetLanguageByCultureName(_currentCultureService.GetCurrentCultureName(), out var language)
                ? language.TwoLetterCode
                : _currentCultureService.GetShortCurrentCultureName();
        }

        private async void SaveCurrentLanguageToProfile()
        {
            var languageCode = GetCurrentLanguageCode();
            try
            {
                var saved = await _cidProfileUpdateServiceLazy.Value.SavePreferredLanguageToCidAsync(languageCode, PublicCancellationToken.None);
                if (!saved)
                {
                    Logger.Warn("Preferred language '{0}' was not saved to the cTrader ID profile", languageCode);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Saving the preferred language to the cTrader ID profile failed");
            }
        }
    }
}
