/*
 * Requests a default demo account using the broker OAuth GUI settings section instead of the demo
 * account section. It runs in the Demo environment, so the currency comes from the demo geo-IP
 * factory. The factory chooses this variant when the build has broker OAuth enabled.
 */
using System.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Account;
using EnvironmentType = Mobile.Domain.Account.EnvironmentType;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Core.GuiSettings.Model;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public class CreateDefaultLinkedOAuthDemoAccountPromise : CreateAccountPromiseBase<BrokerOAuthSettingsSection>,
        ICreateDefaultLinkedOAuthDemoAccountPromise
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICreateDemoTraderAccountController _createDemoTraderAccountController;

        public CreateDefaultLinkedOAuthDemoAccountPromise(
            CancellationToken cancellationToken,
            ICreateDemoTraderAccountController createDemoTraderAccountController,
            ICIdMainConnectionStatusProvider cIdConnectionManager,
            IGuiSettings<BrokerOAuthSettingsSection> guiSettings,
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

            // Started only after this class's fields are assigned, because CreateAccount reads
            // them.
            GetParametersAndExecuteOperation.Start(null);
        }

        protected override void CreateAccount(CreateDefaultLinkedAccountParams parameters, BrokerOAuthSettingsSection guiSettingsSection)
        {
            var set = _brokerConfigurationRepository.Set[_buildConfiguration.OriginalImmutableSimplifiedName];

            // Same argument order as the plain demo request. The deposit, leverage and allowed
            // account types are read from the InAppDemoAccount values of
            // BrokerOAuthSettingsSection, and the allowed types are mapped to an arrangement
            // through the base class.
            _createDemoTraderAccountController.Create(
                guiSettingsSection.InAppDemoAccountDefaultDeposit,
                parameters.Currency,
                guiSettingsSection.InAppDemoAccountDefaultLeverage,
                GetAccountArrangementType(guiSettingsSection.InAppDemoAccountAllowedAccountTypes),
                false,
                AccountCreationReason.AutoByDefaultAccount,
                set.ImmutableSimplifiedName,
                set.PlantId);
        }
    }
}
