/*
 * Backs the advanced part of an account-creation form: the leverage choice, the hedging or netting
 * arrangement, the swap-free flag and an expand/collapse state. Initial values come from the
 * properties storage, the default-leverage provider and the settings. Each change callback writes
 * the new value back to that storage and raises ValueChanged for everything except the expanded
 * state. The leverage list is recalculated when the leverages source is invalidated, and swap-free
 * availability is recalculated when the broker configuration changes. Dispose detaches both event
 * handlers and disposes the mutable fields, the commands and the option view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.GuiSettings.Model.AccountCreation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Core.Binding.Core;
using AccountType = Core.GuiSettings.Model.AccountCreation.AccountType;

namespace Mobile.ViewModels.CreateAccount
{
    public sealed class AdvancedAccountSettingsViewModel : ViewModel,
        IAdvancedAccountSettingsViewModel, IDisposable
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICreateAccountDefaultLeverageProvider _createAccountDefaultLeverageProvider;
        private readonly IThreadSafeField<bool> _isExpandedField;
        private readonly ICalculatedField<bool> _isSwapFreeEnabledField;
        private readonly IThreadSafeField<bool> _isSwapFreeField;
        private readonly IThreadSafeField<LeverageViewModel> _leverageField;
        /// <summary>
        /// Holds the displayed leverage list, which is recomputed by CalculateLeverages whenever
        /// Refresh is called.
        /// </summary>
        private readonly ICalculatedField<IEnumerable<LeverageViewModel>> _leveragesField;
        private readonly IValueSource<int[]> _leveragesValueSource;
        private readonly ICreateAccountPropertiesStorage _propertiesStorage;

        private readonly IThreadSafeField<IListOptionViewModelWithValue<AccountArrangementType>>
            _selectedAccountArrangementTypeField;

        private readonly ICreateAccountSettings _settings;

        public AdvancedAccountSettingsViewModel(
            ICreateAccountSettings createAccountSettings,
            IValueSource<int[]> leveragesValueSource,
            ICreateAccountPropertiesStorage propertiesStorage,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            ICreateAccountDefaultLeverageProvider createAccountDefaultLeverageProvider,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IListOptionViewModelsFactory listOptionViewModelsFactory,
            IMobileRelayCommandFactory relayCommandFactory)
        {
            _settings = createAccountSettings;
            _leveragesValueSource = leveragesValueSource;
            _propertiesStorage = propertiesStorage;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _createAccountDefaultLeverageProvider = createAccountDefaultLeverageProvider;

            // With AllowedAccountTypes All, both options are offered with hedging first; with a
            // single allowed type, only that option is added.
            var accountArrangements = new List<IListOptionViewModelWithValue<AccountArrangementType>>();
            if (_settings.AllowedAccountTypes is AccountType.All or AccountType.HadgingOnly)
            {
                accountArrangements.Add(
                    listOptionViewModelsFactory.Create(() => MobileStrings.HedgingDefault,
                        AccountArrangementType.Hedging));
            }

            if (_settings.AllowedAccountTypes is AccountType.All or AccountType.NettingNonFifo)
            {
                accountArrangements.Add(
                    listOptionViewModelsFactory.Create(() => MobileStrings.Netting,
                        AccountArrangementType.RestrictedNetting));
            }

            // Must be assigned before _selectedAccountArrangementTypeField is created, because
            // GetDefaultAccountArrangementType reads this list.
            AccountArrangements = accountArrangements;

            // The picker row is shown only when both arrangements are offered; otherwise the
            // single option stays selected.
            IsAccountArrangementTypeVisible = _settings.AllowedAccountTypes == AccountType.All;

            // _leveragesField is created before _leverageField because GetDefaultLeverageViewModel
            // reads Leverages through it.
            _leveragesField = CalculatedFields.CreateCalculatedField<IEnumerable<LeverageViewModel>>(
                this, nameof(Leverages), CalculateLeverages);
            _leverageField = ThreadSafeFields.CreateMutable(this, GetDefaultLeverageViewModel(),
                OnLeverageChanged);
            _isSwapFreeField = ThreadSafeFields.CreateMutable(this, _propertiesStorage.IsSwapFree,
                OnIsSwapFreeChanged);
            // Reads the flag from the broker configuration that is current at evaluation time;
            // OnCurrentBrokerConfigurationChanged refreshes it.
            _isSwapFreeEnabledField = CalculatedFields.CreateCalculatedField(this, nameof(IsSwapFreeEnabled),
                () => _brokerConfigurationRepository.CurrentBrokerConfiguration.IsSwapFreeEnabled);

            _selectedAccountArrangementTypeField = ThreadSafeFields.CreateMutable(this,
                GetDefaultAccountArrangementType(),
                OnAccountArrangementTypeChanged);

            // The picker is given a setter, a title, the option list and the current choice; a
            // picked option is assigned through SelectedAccountArrangementType, so
            // OnAccountArrangementTypeChanged stores it.
            SelectAccountArrangementTypeCommand =
                pickerNavigationCommandFactory
                    .Create(value => SelectedAccountArrangementType = value, () => MobileStrings.AccountType,
                        () => AccountArrangements,
                        () => SelectedAccountArrangementType);

            _leveragesValueSource.Invalidated += OnLeveragesCollectionChanged;
            _isExpandedField =
                ThreadSafeFields.CreateMutable(this, _propertiesStorage.AreAdvancedSettingsExpanded,
                    OnIsExpandedChanged);
            ToggleIsExpandedCommand = relayCommandFactory.Create(ToggleIsExpanded);

            // The repository holds a delegate to this instance until Dispose removes the handler
            // again.
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged +=
                OnCurrentBrokerConfigurationChanged;
        }

        public bool IsExpanded
        {
            get => _isExpandedField.Get();
            private set => _isExpandedField.Set(value);
        }

        public IMobileCommand ToggleIsExpandedCommand { get; }

        public IMobileCommand SelectAccountArrangementTypeCommand { get; }

        public event Action? ValueChanged;

        public IEnumerable<LeverageViewModel> Leverages => _leveragesField.Value;

        public LeverageViewModel Leverage
        {
            get => _leverageField.Get();
            set => _leverageField.Set(value);
        }

        public IEnumerable<IListOptionViewModelWithValue<AccountArrangementType>> AccountArrangements { get; }

        public IListOptionViewModelWithValue<AccountArrangementType> SelectedAccountArrangementType
        {
            get => _selectedAccountArrangementTypeField.Get();
            set => _selectedAccountArrangementTypeField.Set(value);
        }

        public bool IsAccountArrangementTypeVisible { get; }

        public bool IsSwapFree
        {
            get => _isSwapFreeField.Get();
            set => _isSwapFreeField.Set(value);
        }

        public bool IsSwapFreeEnabled => _isSwapFreeEnabledField.Value;

        /// <summary>
        /// Event handlers are detached before the fields they refresh are disposed.
        /// </summary>
        public override void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -=
                OnCurrentBrokerConfigurationChanged;
            _leveragesValueSource.Invalidated -= OnLeveragesCollectionChanged;
            _leverageField.Dispose();
            _selectedAccountArrangementTypeField.Dispose();
            _isSwapFreeField.Dispose();
            _isExpandedField.Dispose();
            SelectAccountArrangementTypeCommand.Dispose();
            ToggleIsExpandedCommand.Dispose();
            AccountArrangements.DisposeAll();
            base.Dispose();
        }

        private void OnCurrentBrokerConfigurationChanged()
        {
            _isSwapFreeEnabledField.Refresh();
        }

        private IListOptionViewModelWithValue<AccountArrangementType> GetDefaultAccountArrangementType()
        {
            // Picks the option whose value matches the stored arrangement type; each value is
            // added at most once, so SingleOrDefault never sees two matches. If the stored type is
            // not offered, for example stored Hedging while only netting is allowed, the first
            // option is used.
            var defaultAccountArrangement = AccountArrangements
                .SingleOrDefault(a => a.Value == _propertiesStorage.AccountArrangementType);

            return defaultAccountArrangement ?? AccountArrangements.First();
        }

        /// <summary>
        /// Only persists the state; unlike the other callbacks it does not raise ValueChanged.
        /// </summary>
        private void OnIsExpandedChanged(bool latestValue)
        {
            _propertiesStorage.AreAdvancedSettingsExpanded = latestValue;
        }

        private void ToggleIsExpanded()
        {
            IsExpanded = !IsExpanded;
        }

        private void OnLeverageChanged(LeverageViewModel latestValue)
        {
            // The checked cast throws OverflowException instead of wrapping when the value lies
            // outside the int range.
            _propertiesStorage.Leverage = checked((int) latestValue.Value);
            ValueChanged.Raise();
        }

        private void OnAccountArrangementTypeChanged(IListOptionViewModelWithValue<AccountArrangementType> latestValue)
        {
            _propertiesStorage.AccountArrangementType = latestValue.Value;
            ValueChanged.Raise();
        }

        private void OnLeveragesCollectionChanged()
        {
            // Refresh runs first so that GetDefaultLeverageViewModel searches the new list; the
            // selection is reset from the defaults rather than kept.
            _leveragesField.Refresh();
            Leverage = GetDefaultLeverageViewModel();
        }

        private LeverageViewModel[] CalculateLeverages()
        {
            // Source order is reversed for display, so [1, 50, 100] becomes 100, 50, 1; every
            // recalculation creates a new LeverageViewModel for each value.
            return _leveragesValueSource.Value.Reverse().Select(i => new LeverageViewModel(i)).ToArray();
        }

        private void OnIsSwapFreeChanged(bool latestValue)
        {
            _propertiesStorage.IsSwapFree = latestValue;
            ValueChanged.Raise();
        }

        /// <summary>
        /// Priority is: the provider's leverage if the list has it; then a positive settings
        /// DefaultLeverage, used as is when the list is empty or taken from the list if present;
        /// then the first listed value; then 1 when the list is empty. Example: provider 200,
        /// settings 100 and list 500, 100, 1 gives the listed 100; with settings 0 it gives 500.
        /// </summary>
        private LeverageViewModel GetDefaultLeverageViewModel()
        {
            var currentLeverage = _createAccountDefaultLeverageProvider.Leverage;
            var currentLeverageViewModel = Leverages.FirstOrDefault(
                l => l.Value == currentLeverage);

            if (currentLeverageViewModel != null)
                return currentLeverageViewModel;

            if (_settings.DefaultLeverage > 0)
            {
                if (!Leverages.Any())
                    return new LeverageViewModel(_settings.DefaultLeverage);

                var defaultLeverage =
                    Leverages.FirstOrDefault(l => l.Value == _settings.DefaultLeverage);

                if (defaultLeverage != null)
                    return defaultLeverage;
            }

            if (!Leverages.Any())
                return new LeverageViewModel(1);

            return Leverages.First();
        }
    }
}
