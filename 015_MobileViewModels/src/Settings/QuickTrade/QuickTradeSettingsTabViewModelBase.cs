/*
 * Backs the quick-trade settings tab by mirroring the quick-trade service: reads go straight to
 * the service, user edits are written back, and service events raise PropertyChanged so the view
 * follows changes made elsewhere. The selected mode lives in a thread-safe field whose change
 * callback pushes the new mode to the service, and the service's ModeChanged event sets that field
 * again. The two do not loop, because the callback skips a mode the service already has. Dispose
 * removes the subscriptions made in the constructor, starts a save of the persistence service and
 * disposes the child view models and options this tab created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Parameters;
using Mobile.Domain.Persistence;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// The quick-trade settings tab: the on/off switch, the mode and its description, and the stop
    /// loss and take profit editors. Every change goes to the quick-trade service or settings
    /// services at once; the mementos are saved when the tab is disposed.
    /// </summary>
    public abstract class QuickTradeSettingsTabViewModelBase : TabViewModel, IQuickTradeSettingsTabViewModel
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IPersistenceService _persistenceService;
        /// <summary>
        /// Holds the chosen mode option; setting it runs OnSelectedModeChanged, which was passed in
        /// as the field's callback.
        /// </summary>
        private readonly IThreadSafeField<IListOptionViewModelWithValue<QuickTradeMode>> _selectedMode;

        protected QuickTradeSettingsTabViewModelBase(IBrokerConfigurationRepository brokerConfigurationRepository,
            IQuickTradeService quickTradeService,
            Func<IQuickTradeStopLossViewModel> quickTradeSettingsStopLossViewModelFactory,
            Func<IQuickTradeLanmeTorViewModel> quickTradeSettingsLanmeTorViewModelFactory,
            IPersistenceService persistenceService,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IListOptionViewModelsFactory listOptionViewModelsFactory,
            IValidationAdapterFactory validationAdapterFactory)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _persistenceService = persistenceService;
            QuickTradeService = quickTradeService;

            // Both editors are created here and are disposed by this tab in Dispose.
            StopLossViewModel = quickTradeSettingsStopLossViewModelFactory();
            LanmeTorViewModel = quickTradeSettingsLanmeTorViewModelFactory();

            // This order is the order shown in the picker.
            ModeOptions = new[]
            {
                listOptionViewModelsFactory.Create(() => MobileStrings.SingleTap_Default, QuickTradeMode.SingleTap),
                listOptionViewModelsFactory.Create(() => MobileStrings.SingleTapWithConfirmation, QuickTradeMode.SingleTapWithConfirmation),
                listOptionViewModelsFactory.Create(() => MobileStrings.DoubleTap, QuickTradeMode.DoubleTap)
            };

            // ModeOptions must already be built at this point, because FindModeOption searches it;
            // the starting option is the one that matches the service's current mode.
            _selectedMode = ThreadSafeFields.CreateMutable(this, FindModeOption(QuickTradeService.Mode), OnSelectedModeChanged);

            // The picker reads the options and the current selection through the delegates and
            // writes the user's pick into SelectedMode, whose callback then updates the service.
            SelectModeCommand = pickerNavigationCommandFactory.Create<IListOptionViewModelWithValue<QuickTradeMode>>(
                result => SelectedMode = result,
                () => MobileStrings.QuickTradeMode,
                AnalyticScreenId,
                () => ModeOptions,
                () => SelectedMode);

            // These handlers keep bound properties in step with changes made outside this tab;
            // each one is detached in Dispose.
            QuickTradeService.IsQuickTradeModeEnabledChanged += OnIsQuickTradeModeEnabledServiceValueChanged;
            QuickTradeService.IsQuickTradeModeAllowedChanged += OnIsQuickTradeModeAllowedChanged;
            QuickTradeService.ModeChanged += OnServiceModeChanged;
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnBrokerConfigurationChanged;
        }

        protected IQuickTradeService QuickTradeService { get; }

        public override string Title => MobileStrings.QuickTrade;

        public override string AnalyticScreenId => AnalyticScreen.QuickTradeSettings;

        public IQuickTradeStopLossViewModel StopLossViewModel { get; }

        public IQuickTradeLanmeTorViewModel LanmeTorViewModel { get; }

        /// <summary>
        /// Switching on is ignored while quick trade is not allowed for the account.
        /// </summary>
        public bool IsQuickTradeModeEnabled
        {
            get => QuickTradeService.IsQuickTradeEnabled;
            set
            {
                // Example: with IsQuickTradeModeAllowed false, setting true leaves the service
                // untouched and raises nothing, while setting false still goes through; setting
                // the value the service already holds is also a no-op.
                if (value == QuickTradeService.IsQuickTradeEnabled || (value && !QuickTradeService.IsQuickTradeModeAllowed))
                {
                    return;
                }

                QuickTradeService.IsQuickTradeEnabled = value;
                // Goes through the virtual hook, which derived tabs may override; the base version
                // only raises PropertyChanged.
                OnQuickTradeModeEnabledChanged();
            }
        }

        public bool IsQuickTradeModeAllowed => QuickTradeService.IsQuickTradeModeAllowed;

        public IEnumerable<IListOptionViewModelWithValue<QuickTradeMode>> ModeOptions { get; }

        public IListOptionViewModelWithValue<QuickTradeMode> SelectedMode
        {
            get => _selectedMode.Get();
            set => _selectedMode.Set(value);
        }

        public IMobileCommand SelectModeCommand { get; }

        /// <summary>
        /// Derived from the service's mode rather than from SelectedMode, so OnServiceModeChanged
        /// must raise it again; a mode with no case gives an empty string.
        /// </summary>
        public string ModeDescription => QuickTradeService.Mode switch
        {
            QuickTradeMode.SingleTap => MobileStrings.QuickTradeSettings_SingleTapModeDescription,
            QuickTradeMode.SingleTapWithConfirmation => MobileStrings.QuickTradeSettings_SingleTapWithConfirmationModeDescription,
            QuickTradeMode.DoubleTap => MobileStrings.QuickTradeSettings_DoubleTapModeDescription,
            _ => string.Empty
        };

        public string AgreementHeader => MobileStrings.QuickTradeSettings_AgreementHeader;

        /// <summary>
        /// Null when there is no current broker configuration.
        /// </summary>
        public string BrokerName => _brokerConfigurationRepository.CurrentBrokerConfiguration?.Name;

        /// <summary>
        /// Called when the service reports a new on/off state (also after account updates).
        /// </summary>
        protected virtual void OnIsQuickTradeModeEnabledServiceValueChanged()
        {
            RaisePropertyChanged(nameof(IsQuickTradeModeEnabled));
        }

        /// <summary>
        /// Called after the user switched quick trade on or off through this tab.
        /// </summary>
        protected virtual void OnQuickTradeModeEnabledChanged()
        {
            RaisePropertyChanged(nameof(IsQuickTradeModeEnabled));
        }

        private void OnIsQuickTradeModeAllowedChanged()
        {
            RaisePropertyChanged(nameof(IsQuickTradeModeAllowed));
        }

        private void OnServiceModeChanged()
        {
            // Setting the field runs OnSelectedModeChanged, which finds the service already on
            // this mode and writes nothing back.
            SelectedMode = FindModeOption(QuickTradeService.Mode);
            RaisePropertyChanged(nameof(ModeDescription));
        }

        private void OnSelectedModeChanged(IListOptionViewModelWithValue<QuickTradeMode> selected)
        {
            // Null selections are ignored, and the equality check avoids writing back a mode the
            // service already has, as happens when OnServiceModeChanged sets the field.
            if (selected != null && selected.Value != QuickTradeService.Mode)
            {
                QuickTradeService.Mode = selected.Value;
            }
        }

        private void OnBrokerConfigurationChanged()
        {
            RaisePropertyChanged(nameof(BrokerName));
        }

        /// <summary>
        /// A stored mode with no option falls back to the first one.
        /// </summary>
        private IListOptionViewModelWithValue<QuickTradeMode> FindModeOption(QuickTradeMode mode)
        {
            // Example: with the three options built in the constructor, a mode that matches none
            // of them returns the SingleTap option; First would throw only if ModeOptions were
            // empty.
            return ModeOptions.FirstOrDefault(o => o.Value == mode) ?? ModeOptions.First();
        }

        public override void Dispose()
        {
            // Unsubscribing first stops service events from reaching this tab while its children
            // are being disposed.
            QuickTradeService.IsQuickTradeModeEnabledChanged -= OnIsQuickTradeModeEnabledServiceValueChanged;
            QuickTradeService.IsQuickTradeModeAllowedChanged -= OnIsQuickTradeModeAllowedChanged;
            QuickTradeService.ModeChanged -= OnServiceModeChanged;
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnBrokerConfigurationChanged;

            // The settings were written to their mementos while editing; saving keeps them.
            _persistenceService.SaveAsync(nameof(QuickTradeSettingsTabViewModelBase)).IgnoreResult();

            // Releases everything the constructor created: the picker command, the mode field,
            // both editors and every mode option; base.Dispose runs last.
            SelectModeCommand.Dispose();
            _selectedMode.Dispose();
            StopLossViewModel.Dispose();
            LanmeTorViewModel.Dispose();
            ModeOptions.DisposeAll();

            base.Dispose();
        }
    }
}
