/*
 * Backs the general settings tab: language, time zone offset, status panel and chart-side toggles,
 * a ticking user clock, and app version and update info. Four editable values live in thread-safe
 * fields whose change callbacks push them out to the culture, user time offset, balance-line
 * status panel and tablet panels services. Events from the time offset, status panel and culture
 * services push changes back through the same setters. Calculated fields for user time and version
 * info are refreshed by service events rather than polled. Dispose undoes every subscription and
 * listener registration made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Localization;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.Persistence;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Settings.ContactForm;
using Mobile.ViewModels.Settings.Language;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Settings
{
    [Export(Core.Container.InstanceKind.PerDependency, typeof (IGeneralSettingsTabViewModel))]
    public sealed class GeneralSettingsTabViewModel : TabViewModel, IGeneralSettingsTabViewModel, ICurrentCultureChangedListener
    {
        private readonly IActiveStateClockService _activeStateClockService;
        private readonly IAvailableApplicationVersionValueSource _availableApplicationVersionValueSource;
        private readonly ICalculatedField<string> _availableVersion;
        private readonly IBalanceLineShowStatusPanelSettingReceiverService _balanceLineShowStatusPanelSettingReceiverService;
        private readonly IBalanceLineShowStatusPanelSettingReporterService _balanceLineShowStatusPanelSettingReporterService;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ICalculatedField<bool> _isNewVersionAvailable;
        private readonly IIsNewVersionAvailableValueSource _isNewVersionAvailableValueSource;
        private readonly IPersistenceService _persistenceService;
        private readonly IPlatformStoreService _platformStoreService;
        private readonly IThreadSafeField<ILanguageViewModel> _selectedLanguage;
        private readonly IThreadSafeField<bool> _showChartAtTheLeftSide;
        private readonly IThreadSafeField<bool> _showStatusPanel;
        /// <summary>
        /// Resolved only when the chart-side setting changes, at the first call of
        /// OnShowChartAtLeftChanged.
        /// </summary>
        private readonly Lazy<ITabletPanelsStateService> _tabletPanelsStateService;

        private readonly IThreadSafeField<TimeSpan> _timezoneOffset;

        private readonly ICalculatedField<DateTime?> _userTime;
        private readonly IUserTimeOffsetService _userTimeOffsetService;
        private readonly IUserTimeService _userTimeService;
        /// <summary>
        /// The offsets offered by the picker. When the user's offset is missing, this field gets a
        /// new array rather than an in-place change, so an array already handed out through
        /// TimezoneOffsets is never altered under a reader.
        /// </summary>
        private TimeSpan[] _timezoneOffsets;

        public GeneralSettingsTabViewModel(
            IActiveStateClockService activeStateClockService,
            IAvailableApplicationVersionValueSource availableApplicationVersionValueSource,
            IIsNewVersionAvailableValueSource isNewVersionAvailableValueSource,
            IBalanceLineShowStatusPanelSettingReceiverService balanceLineShowStatusPanelSettingReceiverService,
            IBalanceLineShowStatusPanelSettingReporterService balanceLineShowStatusPanelSettingReporterService,
            IBuildConfiguration buildConfiguration,
            ICurrentCultureService currentCultureService,
            ILanguageRepository languageRepository,
            IPersistenceService persistenceService,
            IPlatformStoreService platformStoreService,
            Lazy<ITabletPanelsStateService> tabletPanelsStateService,
            ITimeZoneOffsetsProvider timeZoneOffsetsProvider,
            IUserTimeOffsetService userTimeOffsetService,
            IUserTimeService userTimeService,
            ISparkChartSettingsViewModel sparkChartSettingsViewModel,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IContactFormCommandFactory contactFormCommandFactory)
        {
            _activeStateClockService = activeStateClockService;
            _availableApplicationVersionValueSource = availableApplicationVersionValueSource;
            _isNewVersionAvailableValueSource = isNewVersionAvailableValueSource;
            _balanceLineShowStatusPanelSettingReceiverService = balanceLineShowStatusPanelSettingReceiverService;
            _balanceLineShowStatusPanelSettingReporterService = balanceLineShowStatusPanelSettingReporterService;
            _buildConfiguration = buildConfiguration;
            _currentCultureService = currentCultureService;
            _persistenceService = persistenceService;
            _platformStoreService = platformStoreService;
            _tabletPanelsStateService = tabletPanelsStateService;
            _userTimeOffsetService = userTimeOffsetService;
            _userTimeService = userTimeService;
            SparkChartSettingsViewModel = sparkChartSettingsViewModel;

            // Every supported language, the current one marked.
            var currentCultureName = currentCultureService.GetCurrentCultureName();
            Languages = languageRepository.SupportedLanguages
                .Select(l => (ILanguageViewModel)new LanguageViewModel(l.CultureName, l.DisplayName, l.CultureName == currentCultureName))
                .ToArray();
            // Copies the provider's offsets, then makes sure the user's stored offset is among
            // them before _timezoneOffset is created, so the initial TimezoneOffset has a matching
            // picker entry.
            _timezoneOffsets = timeZoneOffsetsProvider.GetOffsets().ToArray();
            EnsureTimeOffsetInTheList(userTimeOffsetService.UserTimeOffset);

            // Each field starts from the relevant service's current value. Its callback is how a
            // later change made through the matching setter reaches that service.
            _timezoneOffset = this.CreateMutable(userTimeOffsetService.UserTimeOffset, OnTimeZoneOffsetChanged);
            // Must come after Languages is built, because GetCurrentLanguageViewModel searches it.
            // If the current culture matches no supported language, this field starts as null.
            _selectedLanguage = this.CreateMutable(GetCurrentLanguageViewModel(), OnSelectedLanguageChanged);
            _showStatusPanel = this.CreateMutable(balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSetting, OnShowStatusPanelValueChanged);
            // The chart side starts as false instead of being read from the tablet panels service,
            // so that Lazy is not resolved during construction.
            _showChartAtTheLeftSide = this.CreateMutable(false, OnShowChartAtLeftChanged);
            // Each calculated field is named after its property. The event handlers wired below
            // call Refresh on these fields to pick up new values.
            _userTime = this.CreateCalculatedField(nameof(UserTime), () => _userTimeService.UserNow);
            _isNewVersionAvailable = this.CreateCalculatedField(nameof(IsNewVersionAvailable), () => _isNewVersionAvailableValueSource.Value);
            _availableVersion = this.CreateCalculatedField(nameof(AvailableVersion), () => _availableApplicationVersionValueSource.Value);

            // The picker assigns through SelectedLanguage, so a null choice is ignored. The title
            // is passed as a lambda, so it is read in the current culture when the picker needs
            // it.
            SelectLanguageCommand = pickerNavigationCommandFactory.Create<ILanguageViewModel>(language => SelectedLanguage = language,
                () => MobileStrings.Language, AnalyticScreenId, () => Languages, () => SelectedLanguage);
            // The update command opens the platform store through TryGoToStore.
            UpdateCommand = mobileRelayCommandFactory.Create(_platformStoreService.TryGoToStore);
            ContactFormCommand = contactFormCommandFactory.Create();

            // Each subscription here has a matching removal in Dispose. The user clock refreshes
            // on every tick of the active-state clock and whenever the user time service's
            // readiness changes.
            _userTimeOffsetService.TimeOffsetChanged += OnServiceTimeOffsetChanged;
            _activeStateClockService.SecondPassed += UpdateUserTime;
            _balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSettingChanged += SetShowStatusPanelFieldValueFromReporterService;
            _userTimeService.IsReadyChanged += UpdateUserTime;
            // The version fields refresh whenever their value sources are invalidated.
            _isNewVersionAvailableValueSource.Invalidated += _isNewVersionAvailable.Refresh;
            _availableApplicationVersionValueSource.Invalidated += _availableVersion.Refresh;
            // Registering as a listener is what makes OnCurrentCultureChanged run when the culture
            // changes elsewhere.
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        public DateTime? UserTime => _userTime.Value;
        public ISparkChartSettingsViewModel SparkChartSettingsViewModel { get; }

        public bool ShowChartAtTheLeftSide
        {
            get => _showChartAtTheLeftSide.Get();
            set => _showChartAtTheLeftSide.Set(value, nameof(ShowChartAtTheLeftSide));
        }

        public IMobileCommand SelectLanguageCommand { get; }

        /// <summary>
        /// Re-selects the language that matches the new culture. If none matches, the setter
        /// ignores the null and keeps the previous selection. If the change callback runs, the
        /// culture already matches, so OnSelectedLanguageChanged does not re-apply it and only
        /// re-raises Title.
        /// </summary>
        public void OnCurrentCultureChanged() => SelectedLanguage = GetCurrentLanguageViewModel();

        public override string AnalyticScreenId => "GeneralSettings";
        public IEnumerable<TimeSpan> TimezoneOffsets => _timezoneOffsets;

        public TimeSpan TimezoneOffset
        {
            get => _timezoneOffset.Get();
            set => _timezoneOffset.Set(value, nameof(TimezoneOffset));
        }

        public IEnumerable<ILanguageViewModel> Languages { get; }

        public ILanguageViewModel SelectedLanguage
        {
            get => _selectedLanguage.Get();
            // Null is dropped here, so neither the picker nor a culture without a supported
            // language can clear the selection.
            set
            {
                if (value != null)
                {
                    _selectedLanguage.Set(value, nameof(SelectedLanguage));
                }
            }
        }

        public bool ShowStatusPanel
        {
            get => _showStatusPanel.Get();
            set => _showStatusPanel.Set(value, nameof(ShowStatusPanel));
        }

        public bool EnableSounds { get; set; }

        public string Version => _buildConfiguration.DisplayNameVersion;

        public bool IsNewVersionAvailable => _isNewVersionAvailable.Value;
        public string AvailableVersion => _availableVersion.Value;

        public IMobileCommand UpdateCommand { get; }
        public IContactFormCommand ContactFormCommand { get; }

        public override string Title => MobileStrings.Settings;

        /// <summary>
        /// Compares against the culture name at the time of the call, and returns null when no
        /// entry in Languages has that name.
        /// </summary>
        private ILanguageViewModel GetCurrentLanguageViewModel()
        {
            return Languages.FirstOrDefault(l => l.CultureName == _currentCultureService.GetCurrentCultureName());
        }

        /// <summary>
        /// The list is extended first so the new TimezoneOffset has a picker entry. Assigning
        /// through the setter then runs the same callback as a user edit. UserTime is refreshed at
        /// once instead of waiting for the next clock tick.
        /// </summary>
        private void OnServiceTimeOffsetChanged()
        {
            var timeOffset = _userTimeOffsetService.UserTimeOffset;
            EnsureTimeOffsetInTheList(timeOffset);
            TimezoneOffset = timeOffset;
            UpdateUserTime();
        }

        /// <summary>
        /// Example: with offsets [-03:00, +00:00, +02:00] and value +05:30, a new array with +05:30
        /// appended is built and sorted to [-03:00, +00:00, +02:00, +05:30], and a TimezoneOffsets
        /// change is raised. A value already present returns without raising anything.
        /// </summary>
        private void EnsureTimeOffsetInTheList(TimeSpan value)
        {
            if (_timezoneOffsets.Contains(value))
            {
                return;
            }

            _timezoneOffsets = TimezoneOffsets.Concat(new[] {value}).ToArray();
            Array.Sort(_timezoneOffsets);
            RaisePropertyChanged(nameof(TimezoneOffsets));
        }

        /// <summary>
        /// The receiver service gets the new value before StatusPanelMemento is saved, so the saved
        /// memento can reflect it. Being async void, the setter that triggered this does not wait
        /// for the save.
        /// </summary>
        private async void OnShowStatusPanelValueChanged(bool latestValue)
        {
            _balanceLineShowStatusPanelSettingReceiverService.SetShowStatusPanelSetting(latestValue);
            await _persistenceService.SaveMementoByTypeAsync(typeof(StatusPanelMemento));
        }

        /// <summary>
        /// Sets the reported value through the ShowStatusPanel setter, so it follows the same
        /// callback path as a user edit.
        /// </summary>
        private void SetShowStatusPanelFieldValueFromReporterService()
        {
            ShowStatusPanel = _balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSetting;
        }

        private void OnShowChartAtLeftChanged(bool latestValue)
        {
            _tabletPanelsStateService.Value.SetShowChartAtTheLeftSide(latestValue);
        }

        /// <summary>
        /// Writes the offset picked in the settings back into the user time offset service.
        /// </summary>
        private void OnTimeZoneOffsetChanged(TimeSpan latestValue)
        {
            _userTimeOffsetService.UserTimeOffset = latestValue;
        }

        /// <summary>
        /// A null selection changes nothing. The culture is applied only when it differs from the
        /// current one, so re-selecting the active language does not apply it again. Title is
        /// re-raised because it is a localized string.
        /// </summary>
        private void OnSelectedLanguageChanged(ILanguageViewModel latestValue)
        {
            if (latestValue == null)
            {
                return;
            }

            if (latestValue.CultureName != _currentCultureService.GetCurrentCultureName())
            {
                _currentCultureService.ApplyCulture(latestValue.CultureName);
            }

            RaisePropertyChanged(nameof(Title));
        }

        private void UpdateUserTime() { _userTime.Refresh(); }

        /// <summary>
        /// The culture listener is removed first, so no culture callback arrives during teardown.
        /// Each -= removes the handler added in the constructor, because delegates for the same
        /// method and target compare equal. Base disposal runs last.
        /// </summary>
        public override void Dispose()
        {
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

            ContactFormCommand.Dispose();
            UpdateCommand.Dispose();
            _timezoneOffset.Dispose();
            _selectedLanguage.Dispose();
            _showStatusPanel.Dispose();
            _showChartAtTheLeftSide.Dispose();
            _userTimeOffsetService.TimeOffsetChanged -= OnServiceTimeOffsetChanged;
            _activeStateClockService.SecondPassed -= UpdateUserTime;
            _balanceLineShowStatusPanelSettingReporterService.ShowStatusPanelSettingChanged -= SetShowStatusPanelFieldValueFromReporterService;
            _userTimeService.IsReadyChanged -= UpdateUserTime;
            _isNewVersionAvailableValueSource.Invalidated -= _isNewVersionAvailable.Refresh;
            _availableApplicationVersionValueSource.Invalidated -= _availableVersion.Refresh;
            SelectLanguageCommand.Dispose();

            base.Dispose();
        }
    }
}
