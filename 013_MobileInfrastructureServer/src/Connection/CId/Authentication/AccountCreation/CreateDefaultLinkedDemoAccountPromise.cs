/*
 * Requests a default demo account once the shared readiness gate in the base class opens. The
 * deposit, leverage and allowed account types come from the demo account GUI settings section, and
 * the currency comes from the geo-IP parameters. The broker set name and plant id come from the
 * configuration set that matches the build.
 */
using System.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public class CreateDefaultLinkedDemoAccountPromise : CreateAccountPromiseBase<CreateDemoAccountSettingsSection>,
        ICreateDefaultLinkedDemoAccountPromise
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICreateDemoTraderAccountController _createDemoTraderAccountController;

        public CreateDefaultLinkedDemoAccountPromise(
            CancellationToken cancellationToken,
            ICreateDemoTraderAccountController createDemoTraderAccountController,
            ICIdMainConnectionStatusProvider cIdConnectionManager,
            IGuiSettings<CreateDemoAccountSettingsSection> guiSettings,
            ICreateDefaultLinkedAccountParamsProvider defaultLinkedAccountParamsProvider,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBuildConfiguration buildConfiguration,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
            : base(
                EnvironmentType.Demo,
                cancellationToken,
                createDemoTraderAccountController,
                guiSettings,
                cIdConnectionManager,
                defaultLinkedAccountParamsProvider,
                singularAsyncOperationFactory)
        {
            _createDemoTraderAccountController = createDemoTraderAccountController;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _buildConfiguration = buildConfiguration;

            // The operation is started only after this class's fields are assigned, because
            // CreateAccount, which the operation can reach, reads them.
            GetParametersAndExecuteOperation.Start(null);
        }

        protected override void CreateAccount(CreateDefaultLinkedAccountParams parameters, CreateDemoAccountSettingsSection guiSettingsSection)
        {
            // Looks up the broker configuration set keyed by the build's
            // OriginalImmutableSimplifiedName; its ImmutableSimplifiedName and PlantId are sent
            // with the request.
            var set = _brokerConfigurationRepository.Set[_buildConfiguration.OriginalImmutableSimplifiedName];

            // The currency comes from the geo-IP parameters, while the deposit and leverage come
            // from the GUI settings. AllowedAccountTypes is converted through the base class's
            // arrangement mapping.
            _createDemoTraderAccountController.Create(
                guiSettingsSection.DefaultDeposit,
                parameters.Currency,
                guiSettingsSection.DefaultLeverage,
                GetAccountArrangementType(guiSettingsSection.AllowedAccountTypes),
                false,
                AccountCreationReason.AutoByDefaultAccount,
                set.ImmutableSimplifiedName,
                set.PlantId);
        }
    }
}
