/*
 * Creates a new AdvancedAccountSettingsViewModel on each call. It combines the process-wide
 * services it was built with (broker configuration repository, picker command factory, option
 * factory, relay command factory) with the per-form settings, leverages source, default-leverage
 * provider and properties storage passed to Create.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;

namespace Mobile.ViewModels.CreateAccount
{
    /// <summary>
    /// One instance serves the whole process, so it holds only shared services; per-form state must
    /// come in through Create.
    /// </summary>
    [Export(InstanceKind.SingleForProcess, typeof(IAdvancedAccountSettingsViewModelFactory))]
    public class AdvancedAccountSettingsViewModelFactory : IAdvancedAccountSettingsViewModelFactory
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IListOptionViewModelsFactory _listOptionViewModelsFactory;
        private readonly IPickerNavigationCommandFactory _pickerNavigationCommandFactory;
        private readonly IMobileRelayCommandFactory _relayCommandFactory;

        public AdvancedAccountSettingsViewModelFactory(
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IListOptionViewModelsFactory listOptionViewModelsFactory,
            IMobileRelayCommandFactory relayCommandFactory)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _pickerNavigationCommandFactory = pickerNavigationCommandFactory;
            _listOptionViewModelsFactory = listOptionViewModelsFactory;
            _relayCommandFactory = relayCommandFactory;
        }

        public IAdvancedAccountSettingsViewModel Create(
            ICreateAccountSettings settings,
            IValueSource<int[]> leveragesValueSource,
            ICreateAccountDefaultLeverageProvider createAccountDefaultLeverageProvider,
            ICreateAccountPropertiesStorage propertiesStorage)
        {
            // The constructor takes propertiesStorage third, before the broker repository, which
            // differs from the order of Create's parameters. Each result subscribes to the
            // repository's configuration-change event until it is disposed.
            return new AdvancedAccountSettingsViewModel(settings,
                leveragesValueSource,
                propertiesStorage,
                _brokerConfigurationRepository,
                createAccountDefaultLeverageProvider,
                _pickerNavigationCommandFactory,
                _listOptionViewModelsFactory,
                _relayCommandFactory);
        }
    }
}
