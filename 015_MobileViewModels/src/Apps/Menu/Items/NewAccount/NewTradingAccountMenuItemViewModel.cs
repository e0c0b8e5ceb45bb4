/*
 * Adds a menu entry for creating a trading account. It is visible only when at least one
 * configured broker allows account creation and the build is either prop-trading or cross-broker.
 * Visibility is cached and recomputed, with an IsVisible notification, whenever the
 * broker-suspended provider raises Changed or the broker configuration set changes. Tapping
 * branches on build type: prop-trading builds start an async operation that shows the demo account
 * page, and other builds push the cross-broker account creation page. Dispose detaches both
 * handlers and disposes the operation and the command.
 */
using System;
using System.Linq;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Broker;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    [Export(InstanceKind.FixedPerScope, typeof(INewTradingAccountMenuItemViewModel))]
    public sealed class NewTradingAccountMenuItemViewModel : MenuItemViewModelBase
        , INewTradingAccountMenuItemViewModel
    {
        /// <summary>
        /// The logger is static, so it is shared by every instance and records each visibility
        /// recompute.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(
            nameof(NewTradingAccountMenuItemViewModel)
        );

        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

        private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;

        private readonly IBrokersWithAvailableAccountCreationDetectionService
            _brokersWithAvailableAccountCreationDetectionService;

        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICalculatedField<bool> _isVisible;
        private readonly ISingularAsyncOperation _navigateForPropTradingBrokerOperation;
        private readonly INavigationService _navigationService;
        private readonly IOpenDemoAccountPageService _openDemoAccountPageService;

        public NewTradingAccountMenuItemViewModel(ICurrentCultureService currentCultureService
            , IMobileRelayCommandFactory mobileRelayCommandFactory
            , IBuildConfiguration buildConfiguration
            , IOpenDemoAccountPageService openDemoAccountPageService
            , ISingularAsyncOperationFactory singularAsyncOperationFactory
            , INavigationService navigationService
            , IBrokerConfigurationRepository brokerConfigurationRepository
            , IBrokersWithAvailableAccountCreationDetectionService
                brokersWithAvailableAccountCreationDetectionService
            , IBrokerIsSuspendedProvider brokerIsSuspendedProvider
        ) : base(currentCultureService)
        {
            _buildConfiguration = buildConfiguration;
            _openDemoAccountPageService = openDemoAccountPageService;
            _navigationService = navigationService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _brokersWithAvailableAccountCreationDetectionService =
                brokersWithAvailableAccountCreationDetectionService;
            _brokerIsSuspendedProvider = brokerIsSuspendedProvider;
            _isVisible = CalculatedFields.CreateCalculatedField(this,
                nameof(IsVisible),
                CalculateIsVisible
            );

            Command = mobileRelayCommandFactory
                .Create(Execute);

            // Both sources route to one handler, which recomputes visibility and raises the
            // notification.
            _brokerIsSuspendedProvider.Changed += OnBrokerConfigurationChanged;
            _brokerConfigurationRepository.SetChanged += OnBrokerConfigurationChanged;

            // Wraps the async navigation in an operation named after the method. Execute stays
            // synchronous and only calls Start on it, and the operation receives a cancellation
            // token.
            _navigateForPropTradingBrokerOperation = singularAsyncOperationFactory
                .Create(
                    nameof(NavigateForPropTradingBrokerAsync),
                    NavigateForPropTradingBrokerAsync
                );
        }

        public override bool IsVisible => _isVisible.Value;
        public override string Title => MobileStrings.CreateTradingAccountMenu;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.NewTradingAccount;

        private void OnBrokerConfigurationChanged()
        {
            _isVisible.Refresh();
            RaiseIsVisibleChanged();
        }

        private void Execute()
        {
            // The branch uses the same IsPropTradingBroker flag that CalculateIsVisible accepts as
            // one of its two qualifying build types.
            if (_buildConfiguration.IsPropTradingBroker)
            {
                NavigateForPropTradingBroker();
            }
            else
            {
                NavigateDefault();
            }
        }

        private void NavigateDefault()
        {
            // The page is pushed with a null parameter.
            _navigationService.Push<ICreateCrossBrokerAccountViewModel>(null);
        }

        private void NavigateForPropTradingBroker()
        {
            _navigateForPropTradingBrokerOperation.Start();
        }

        private async System.Threading.Tasks.Task NavigateForPropTradingBrokerAsync(
            IPublicCancellationToken cancellationToken)
        {
            await _openDemoAccountPageService.ShowOpenDemoAccountPage();
        }

        private bool CalculateIsVisible()
        {
            var isCrossBroker = _buildConfiguration.CrossBrokerType != CrossBrokerType.No;

            // Any stops at the first broker for which CanCreateAccount returns true. An empty
            // configuration set gives false, which hides the entry.
            var canCreateAccounts = _brokerConfigurationRepository.Set.Values
                .Any(_brokersWithAvailableAccountCreationDetectionService.CanCreateAccount);

            // Both inputs are logged at info level on each recompute, which happens at
            // construction and on every change event.
            _logger.Info(
                $"CanOpenCrossBrokerAccount detection, isCrossBroker={isCrossBroker}, canCreateAccounts={canCreateAccounts}"
            );

            // Account creation must be possible, and the build must be prop-trading or
            // cross-broker. For example, a prop-trading build that is not cross-broker, with one
            // broker able to create accounts, is visible. If no broker can create accounts, the
            // entry is hidden whatever the build type.
            return canCreateAccounts && (_buildConfiguration.IsPropTradingBroker ||
                   isCrossBroker);
        }

        protected override void HandleCurrentCultureChanged()
        {
        }

        public override void Dispose()
        {
            // Both change handlers are removed before the async operation and the command are
            // disposed, so no visibility refresh runs during teardown.
            _brokerIsSuspendedProvider.Changed -= OnBrokerConfigurationChanged;
            _brokerConfigurationRepository.SetChanged -= OnBrokerConfigurationChanged;

            _navigateForPropTradingBrokerOperation.Dispose();
            Command.Dispose();

            base.Dispose();
        }
    }
}
