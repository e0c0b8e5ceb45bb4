/*
 * Chooses the startup culture name and stores it in the current-culture service without applying
 * it. Sources are tried in a fixed order: the saved language-switcher memento, then the test
 * language on local builds, then the default-culture provider. The first source that gives a value
 * wins.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.Infrastructure.PersistingMechanism.GUISettings;
using System;
using System.Linq;
using Mobile.Infrastructure.Persistence.PersistenceService;

namespace Mobile.Infrastructure.Persistence;

[Export(typeof(ICurrentCultureServiceInitializer))]
public class CurrentCultureServiceInitializer : ICurrentCultureServiceInitializer
{
    private const string LanguageSwitcherMementoIdentity = "LanguageSwitcherMemento";

    private const string CurrentCultureKey = "LocalizationCulture";
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ILanguageRepository _languageRepository;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly Lazy<IDefaultCultureProvider> _defaultCultureProvider;
    private readonly IMementoFileStorage _mementoFileStorage;
    private readonly ITestLanguageProvider _testLanguageProvider;

    public CurrentCultureServiceInitializer(ILanguageRepository languageRepository,
        IBuildConfiguration buildConfiguration,
        ITestLanguageProvider testLanguageProvider,
        Lazy<IDefaultCultureProvider> defaultCultureProviderFactory,
        ICurrentCultureService currentCultureService,
        IMementoFileStorage mementoFileStorage)
    {
        _languageRepository = languageRepository;
        _buildConfiguration = buildConfiguration;
        _testLanguageProvider = testLanguageProvider;
        _defaultCultureProvider = defaultCultureProviderFactory;
        _currentCultureService = currentCultureService;
        _mementoFileStorage = mementoFileStorage;
    }

    public void Initialize()
    {
        // A value already set on the service takes priority, so Initialize does nothing on later
        // calls once a culture is chosen.
        if (_currentCultureService.WasValueSet) return;

        var memento = _mementoFileStorage.TryLoad(LanguageSwitcherMementoIdentity);

        if (memento is not null)
        {
            // Only a string under the culture key counts. A missing memento, a missing key or a
            // non-string value all fall through to the next source.
            if (memento[CurrentCultureKey] is string cultureName)
            {
                _currentCultureService.ChangeCurrentCultureNameWithoutApplying(cultureName);

                return;
            }
        }

        var testLanguage = _testLanguageProvider.TestLanguage;

        // The test language is used only on local builds and only when the language repository
        // lists it as supported.
        if (_buildConfiguration.IsLocalBuild && _languageRepository.SupportedLanguages.Contains(testLanguage))
        {
            _currentCultureService.ChangeCurrentCultureNameWithoutApplying(testLanguage.CultureName);
            return;
        }
        
        // The default-culture provider is created lazily, so it is built only when neither earlier
        // source gave a culture.
        _currentCultureService.ChangeCurrentCultureNameWithoutApplying(_defaultCultureProvider.Value.GetDefaultCulture());
    }
}
