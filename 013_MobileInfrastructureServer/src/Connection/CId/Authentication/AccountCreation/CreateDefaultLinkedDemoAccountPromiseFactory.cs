/*
 * Produces the promise that creates a default linked demo account, choosing between two variants
 * according to the build configuration. When broker OAuth is enabled, the OAuth demo promise is
 * built from the broker OAuth settings section; otherwise the plain demo promise is built from the
 * demo account settings section. Both variants share the same controller, connection status,
 * parameters provider, broker configuration and operation factory.
 */
using System.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Core.Container;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    [Export(typeof(ICreateDefaultLinkedDemoAccountPromiseFactory))]
    public class CreateDefaultLinkedDemoAccountPromiseFactory : ICreateDefaultLinkedDemoAccountPromiseFactory
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettings;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdMainConnectionStatusProvider _cIdConnectionManager;
        private readonly IGuiSettings<CreateDemoAccountSettingsSection> _createDemoAccountSettings;
        private readonly ICreateDemoTraderAccountController _createDemoTraderAccountController;
        private readonly ICreateDefaultLinkedAccountParamsProvider _defaultLinkedAccountParamsProvider;
        private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;

        /// <summary>
        /// Holds the dependencies of both variants, but each Create call uses only one of the two
        /// GUI settings sources.
        /// </summary>
        public CreateDefaultLinkedDemoAccountPromiseFactory(
            ICreateDemoTraderAccountController createDemoTraderAccountController,
            ICIdMainConnectionStatusProvider cIdConnectionManager,
            IGuiSettings<CreateDemoAccountSettingsSection> createDemoAccountSettings,
            IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
            ICreateDefaultLinkedAccountParamsProvider defaultLinkedAccountParamsProvider,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBuildConfiguration buildConfiguration,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _createDemoTraderAccountController = createDemoTraderAccountController;
            _cIdConnectionManager = cIdConnectionManager;
            _createDemoAccountSettings = createDemoAccountSettings;
            _brokerOAuthSettings = brokerOAuthSettings;
            _defaultLinkedAccountParamsProvider = defaultLinkedAccountParamsProvider;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _buildConfiguration = buildConfiguration;
            _singularAsyncOperationFactory = singularAsyncOperationFactory;
        }

        /// <summary>
        /// Each call builds a new promise, and both variants start their parameter work in their
        /// constructors, so calling Create begins the process. For example, with
        /// IsBrokerOAuthEnabled true the demo values are read from the InAppDemoAccount settings of
        /// BrokerOAuthSettingsSection; with it false, CreateDemoAccountSettingsSection is used and
        /// _brokerOAuthSettings is not passed on. The cancellation token goes straight to the
        /// chosen promise.
        /// </summary>
        public IPromise<AuthenticationActionResult> Create(CancellationToken cancellationToken) => _buildConfiguration.IsBrokerOAuthEnabled
            ? new CreateDefaultLinkedOAuthDemoAccountPromise(
                cancellationToken,
                _createDemoTraderAccountController,
                _cIdConnectionManager,
                _brokerOAuthSettings,
                _defaultLinkedAccountParamsProvider,
                _brokerConfigurationRepository,
                _buildConfiguration,
                _singularAsyncOperationFactory)
            : new CreateDefaultLinkedDemoAccountPromise(
                cancellationToken,
                _createDemoTraderAccountController,
                _cIdConnectionManager,
                _createDemoAccountSettings,
                _defaultLinkedAccountParamsProvider,
                _brokerConfigurationRepository,
                _buildConfiguration,
                _singularAsyncOperationFactory);
    }
}
