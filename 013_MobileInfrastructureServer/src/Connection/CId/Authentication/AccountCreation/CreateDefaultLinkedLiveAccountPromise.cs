/*
 * Requests a default live account once the shared readiness gate in the base class opens. It uses
 * the live geo-IP parameters, which contribute both the currency and the limited-risk flag.
 * Leverage and allowed account types come from the live account GUI settings section, and the
 * broker set name and plant id come from the configuration set that matches the build.
 */
using System.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Core.Container;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    [Export(typeof(ICreateDefaultLinkedLiveAccountPromise), InstanceKind.NewInstanceEachTimeAuto)]
    public class CreateDefaultLinkedLiveAccountPromise : CreateAccountPromiseBase<CreateLiveAccountSettingsSection>,
        ICreateDefaultLinkedLiveAccountPromise
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICreateLiveTraderAccountController _createLiveTraderAccountController;

        public CreateDefaultLinkedLiveAccountPromise(
            CancellationToken cancellationToken,
            ICreateLiveTraderAccountController createLiveTraderAccountController,
            ICIdMainConnectionStatusProvider cIdConnectionManager,
            IGuiSettings<CreateLiveAccountSettingsSection> guiSettings,
            ICreateDefaultLinkedAccountParamsProvider defaultLinkedAccountParamsProvider,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBuildConfiguration buildConfiguration,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
            : base(
                EnvironmentType.Live,
                cancellationToken,
                createLiveTraderAccountController,
                guiSettings,
                cIdConnectionManager,
                defaultLinkedAccountParamsProvider,
                singularAsyncOperationFactory)
        {
            _createLiveTraderAccountController = createLiveTraderAccountController;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _buildConfiguration = buildConfiguration;

            // Started only after the fields below the base call are assigned, because
            // CreateAccount reads them.
            GetParametersAndExecuteOperation.Start(null);
        }

        protected override void CreateAccount(CreateDefaultLinkedAccountParams parameters, CreateLiveAccountSettingsSection guiSettingsSection)
        {
            var set = _brokerConfigurationRepository.Set[_buildConfiguration.OriginalImmutableSimplifiedName];

            // Unlike the demo requests, no deposit is passed, and parameters.IsLimitedRisk is
            // forwarded. With the live factory, that flag is true only for the country code "FR".
            // AllowedAccountTypes goes through the base class's arrangement mapping.
            _createLiveTraderAccountController.Create(
                parameters.Currency,
                guiSettingsSection.DefaultLeverage,
                GetAccountArrangementType(guiSettingsSection.AllowedAccountTypes),
                false,
                parameters.IsLimitedRisk,
                AccountCreationReason.AutoByDefaultAccount, 
                set.ImmutableSimplifiedName,
                set.PlantId, 
                true);
        }
    }
}
