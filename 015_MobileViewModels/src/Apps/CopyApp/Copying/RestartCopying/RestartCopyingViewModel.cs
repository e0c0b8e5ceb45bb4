/*
 * A view model for restarting copying of a strategy for an existing follower by adding funds,
 * built on the add-funds base class. The base supplies the follower provider, the account
 * selector, Amount and validation. This class fills in hooks that create and dispose value sources
 * and validation view models. The follower and the selected account feed a minimum-investment
 * source, a minimum equity stop-loss source and a restart validator. Together with Amount and
 * HasErrors, these decide when RestartCopyingCommand can run. Running it calls the restart
 * service, then either resets navigation and Amount or refreshes available funds.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.ValueSources;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;
using Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic.Extensions;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    /// <summary>
    /// Exported as a transient instance under both the interface and the concrete type.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IRestartCopyingViewModel), typeof(RestartCopyingViewModel))]
    public sealed class RestartCopyingViewModel : AddFundsViewModelBase, IRestartCopyingViewModel
    {
        private readonly IBuildConfiguration _buildConfiguration;
        /// <summary>
        /// Builds the restart eligibility validator from the follower and the account selector; the
        /// result is kept in _canRestartCopyValidator and shared with the warnings and errors view
        /// models.
        /// </summary>
        private readonly Func<IFollower, ISelectedAccountProvider, ICanRestartCopyValidator> _canRestartCopyValidatorFactory;
        private readonly IEquityStopLossValueSourceFactory _equityStopLossValueSourceFactory;
        /// <summary>
        /// Computes MinInvestmentInAccountCurrency from _minInvestmentValueSource; it is refreshed
        /// after the source is created and on each of its invalidations.
        /// </summary>
        private readonly ICalculatedField<decimal?> _minInvestmentInAccountCurrencyField;
        private readonly IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory _minInvestmentValueSourceFactory;
        private readonly INavigationService _navigationService;
        private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

        private readonly IRestartCopyingAmountValidator _restartCopyingAmountValidator;
        /// <summary>
        /// The child view model properties below are stored in thread-safe fields created with this
        /// view model as owner; each field is disposed in Dispose.
        /// </summary>
        private readonly IThreadSafeField<IStartCopyingErrorsViewModel> _restartCopyingErrorsViewModelField;
        private readonly IThreadSafeField<IStartCopyingFeesViewModel> _restartCopyingFeesViewModelField;
        private readonly IRestartCopyingService _restartCopyingService;
        private readonly Func<ICanRestartCopyValidator, ISelectedAccountProvider, IRestartCopyingWarningsViewModel> _restartCopyingWarningsViewModelFactory;
        private readonly IThreadSafeField<IRestartCopyingWarningsViewModel> _restartCopyingWarningsViewModelField;
        private readonly Func<ICanRestartCopyValidator, IStartCopyingErrorsViewModel> _startCopyingErrorsViewModelFactory;
        private readonly IStartCopyingFeesViewModelFactory _startCopyingFeesViewModelFactory;

        /// <summary>
        /// These three stay null until the create hooks run and are reset to null by the dispose
        /// hooks, so every reader checks for null.
        /// </summary>
        private ICanRestartCopyValidator? _canRestartCopyValidator;
        private IMinEquityStopLossValueSource? _minEquityStopLossValueSource;
        private IMinInvestmentInCurrentTraderAccountCurrencyValueSource? _minInvestmentValueSource;

        public RestartCopyingViewModel(
            Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
            IFollowerRepository followerRepository,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IAsyncMobileRelayCommandWithBusyFactory asyncMobileRelayCommandWithBusyFactory,
            IFollowerFormattedEquityValueSourceFactory followerFormattedEquityValueSourceFactory,
            Func<IFollower, IFollowerCurrencyNameValueSource> followerCurrencyNameValueSourceFactory,
            IMainThreadDispatcher mainThreadDispatcher,
            IRestartCopyingAmountValidator restartCopyingAmountValidator,
            INavigationService navigationService,
            IFollowerItemProviderFactory followerItemProviderFactory,
            IAutoCloseFollowerScreenServiceFactory autoCloseFollowerScreenServiceFactory,
            IMoneyFormatter moneyFormatter,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            Func<IFollower, IFollowerCurrencyDigitsValueSource> followerCurrencyDigitsValueSourceFactory,
            IAvailableFundsService availableFundsService,
            IAccountSelectorViewModelFactory accountSelectorItemViewModelFactory,
            ISingleStatePopupNotificationFactory popupNotificationFactory,
            IStrategyFollowerDetectionService strategyFollowerDetectionService,
            IRestartCopyingNotificationFactory restartCopyingNotificationFactory,
            IRestartCopyingService restartCopyingService,
            Func<ICanRestartCopyValidator, ISelectedAccountProvider, IRestartCopyingWarningsViewModel> restartCopyingWarningsViewModelFactory,
            IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory minInvestmentValueSourceFactory,
            IBuildConfiguration buildConfiguration,
            Func<IFollower, ISelectedAccountProvider, ICanRestartCopyValidator> canRestartCopyValidatorFactory,
            Func<ICanStartCopyValidator, IStartCopyingErrorsViewModel> startCopyingErrorsViewModelFactory,
            IStartCopyingFeesViewModelFactory startCopyingFeesViewModelFactory,
            IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory,
            Func<IParentAccountsPlantsRepository> parentAccountsPlantsRepositoryFactory,
            IStrategyContextFactory strategyContextFactory,
            Func<IParentAccountsPlantsRepository, IStrategyContext, IStartCopyingAccountFilter> startCopyingAccountFilterFactory,
            ICopyAccountScreenSwitcherService copyAccountScreenSwitcherService,
            IValidationAdapterFactory validationAdapterFactory) : base(
            strategyProviderTitleViewModelFactory,
            followerRepository,
            followerFormattedEquityValueSourceFactory,
            followerCurrencyNameValueSourceFactory,
            mainThreadDispatcher,
            followerItemProviderFactory,
            autoCloseFollowerScreenServiceFactory,
            moneyFormatter,
            privateCancellationTokenFactory,
            followerCurrencyDigitsValueSourceFactory,
            availableFundsService,
            accountSelectorItemViewModelFactory,
            popupNotificationFactory,
            strategyFollowerDetectionService,
            parentAccountsPlantsRepositoryFactory,
            strategyContextFactory,
            startCopyingAccountFilterFactory,
            copyAccountScreenSwitcherService,
            validationAdapterFactory)
        {
            _restartCopyingAmountValidator = restartCopyingAmountValidator;
            _navigationService = navigationService;
            _popupNotificationFactory = popupNotificationFactory;
            _restartCopyingService = restartCopyingService;
            _restartCopyingWarningsViewModelFactory = restartCopyingWarningsViewModelFactory;
            _minInvestmentValueSourceFactory = minInvestmentValueSourceFactory;
            _buildConfiguration = buildConfiguration;
            _canRestartCopyValidatorFactory = canRestartCopyValidatorFactory;
            _startCopyingErrorsViewModelFactory = startCopyingErrorsViewModelFactory;
            _startCopyingFeesViewModelFactory = startCopyingFeesViewModelFactory;
            _equityStopLossValueSourceFactory = equityStopLossValueSourceFactory;
            
            // The lambda reads the field at evaluation time, so the value is null while no
            // minimum-investment source exists.
            _minInvestmentInAccountCurrencyField = CalculatedFields.CreateCalculatedField(this, nameof(MinInvestmentInAccountCurrency), () => _minInvestmentValueSource?.Value);
            _restartCopyingErrorsViewModelField = ThreadSafeFields.CreateMutable<IStartCopyingErrorsViewModel>(this);
            _restartCopyingWarningsViewModelField = ThreadSafeFields.CreateMutable<IRestartCopyingWarningsViewModel>(this);
            _restartCopyingFeesViewModelField = ThreadSafeFields.CreateMutable<IStartCopyingFeesViewModel>(this);

            // The command runs AddFundsAndRestartAsync and is enabled only when
            // RestartCommandCanExecute returns true; callers re-evaluate that through
            // RaiseCanExecuteChanged.
            RestartCopyingCommand = asyncMobileRelayCommandWithBusyFactory.Create(AddFundsAndRestartAsync, RestartCommandCanExecute, runTaskInstantly: false);
            // The same amount validator is suppressed with a scope while the restart call runs.
            SetValidator(_restartCopyingAmountValidator);

            // The tooltip notification is created fresh on each invocation and shown at the lowest
            // priority.
            OpenAmountTooltipCommand = mobileRelayCommandFactory.Create(() =>
            {
                restartCopyingNotificationFactory.CreateAmountTooltipNotification().ShowWithLowestPriority();
            });
        }

        /// <summary>
        /// Null until the stop-loss source exists and has a value; a null here keeps the restart
        /// command disabled.
        /// </summary>
        private decimal? MinEquityStopLoss => _minEquityStopLossValueSource?.Value;
        public IStartCopyingErrorsViewModel? ErrorsViewModel
        {
            get => _restartCopyingErrorsViewModelField.Get();
            private set => _restartCopyingErrorsViewModelField.Set(value);
        }

        public decimal? MinInvestmentInAccountCurrency => _minInvestmentInAccountCurrencyField.Value;

        public IRestartCopyingWarningsViewModel? WarningsViewModel
        {
            get => _restartCopyingWarningsViewModelField.Get();
            private set => _restartCopyingWarningsViewModelField.Set(value);
        }

        public IStartCopyingFeesViewModel? FeesViewModel
        {
            get => _restartCopyingFeesViewModelField.Get();
            private set => _restartCopyingFeesViewModelField.Set(value);
        }

        /// <summary>
        /// Screen identifier reported to analytics.
        /// </summary>
        public override string AnalyticScreenId => "RestartCopying";
        public IAsyncMobileRelayCommandWithBusy RestartCopyingCommand { get; }
        public IMobileCommand OpenAmountTooltipCommand { get; }

        /// <summary>
        /// Does nothing without a follower. The validator is built first because both the warnings
        /// and errors view models take it. The errors view model joins validation as a child and is
        /// removed again in DisposeValidationViewModels.
        /// </summary>
        protected override void CreateValidationViewModels()
        {
            if (FollowerProvider?.Item is null)
            {
                return;
            }

            var follower = FollowerProvider.Item.NotNull();

            _canRestartCopyValidator = _canRestartCopyValidatorFactory(follower, AccountSelectorViewModel);

            WarningsViewModel = _restartCopyingWarningsViewModelFactory(_canRestartCopyValidator, AccountSelectorViewModel);

            ErrorsViewModel = _startCopyingErrorsViewModelFactory(_canRestartCopyValidator);
            AddChildrenForValidation(ErrorsViewModel);

            // The validator and child errors are new, so the command's enabled state is
            // re-evaluated.
            RaiseCommandCanExecuteChanged();
        }

        /// <summary>
        /// Minimum investment is created before the stop-loss source; the fees view model is built
        /// inside the first call.
        /// </summary>
        protected override void CreateValueSources()
        {
            CreateMinInvestmentValueSource();
            CreateMinEquityStopLossValueSource();
        }

        /// <summary>
        /// Unlike the minimum-investment source, this takes the provider itself, not its item.
        /// NotNull expects the provider to be present. An invalidation only re-evaluates the
        /// command, because MinEquityStopLoss is read straight from the source.
        /// </summary>
        private void CreateMinEquityStopLossValueSource()
        {
            IRepositoryItemProvider<IFollower> followerProvider = FollowerProvider.NotNull();
            _minEquityStopLossValueSource = _equityStopLossValueSourceFactory.CreateMinEquityStopLossValueSourceForFollower(followerProvider);
            _minEquityStopLossValueSource.Invalidated += RaiseCommandCanExecuteChanged;
        }

        protected override void DisposeValueSources()
        {
            DisposeMinInvestmentValueSource();
            DisposeMinEquityStopLossValueSource();
        }

        /// <summary>
        /// Unsubscribes before disposing so no callback reaches a disposed source; clearing the
        /// field makes MinEquityStopLoss null again.
        /// </summary>
        private void DisposeMinEquityStopLossValueSource()
        {
            if (_minEquityStopLossValueSource is not null)
            {
                _minEquityStopLossValueSource.Invalidated -= RaiseCommandCanExecuteChanged;
                _minEquityStopLossValueSource.Dispose();
                _minEquityStopLossValueSource = null;
            }
        }

        /// <summary>
        /// Also disposes the fees view model, which was created around this minimum-investment
        /// source in CreateMinInvestmentValueSource.
        /// </summary>
        private void DisposeMinInvestmentValueSource()
        {
            if (_minInvestmentValueSource is not null)
            {
                _minInvestmentValueSource.Invalidated -= OnMinInvestmentValueSourceInvalidated;
                // Unsubscribing first keeps OnMinInvestmentValueSourceInvalidated from running
                // during or after disposal.
                _minInvestmentValueSource?.Dispose();
                _minInvestmentValueSource = null;
            }
            FeesViewModel?.Dispose();
        }

        /// <summary>
        /// Recomputes the minimum, then raises a change for Amount although its value is unchanged,
        /// so anything listening on Amount re-evaluates against the new minimum.
        /// </summary>
        private void OnMinInvestmentValueSourceInvalidated()
        {
            _minInvestmentInAccountCurrencyField.Refresh();
            RaisePropertyChanged(nameof(Amount));
        }

        /// <summary>
        /// Returns early without a follower, leaving the source, the fees view model and the popup
        /// untouched. The source is tied to the strategy provider and the account selector, so it
        /// follows the selected account.
        /// </summary>
        private void CreateMinInvestmentValueSource()
        {
            if (FollowerProvider?.Item is null)
            {
                return;
            }

            var follower = FollowerProvider.Item.NotNull();

            _minInvestmentValueSource = _minInvestmentValueSourceFactory.Create(follower.StrategyProvider, AccountSelectorViewModel);

            _minInvestmentValueSource.Invalidated += OnMinInvestmentValueSourceInvalidated;

            // Refreshes once right away so the property reflects the new source before any
            // invalidation arrives.
            _minInvestmentInAccountCurrencyField.Refresh();

            IStrategyProviderDetails? details = follower.StrategyProvider.Details;
            // The popup shows only when details are loaded and both minimum values are null. For
            // example, details with MinInvestment null but MinInvestmentInUsd set show nothing,
            // and null details show nothing either.
            if (details is not null && details.MinInvestment is null && details.MinInvestmentInUsd is null)
            {
                _popupNotificationFactory.CreateInformation(
                    MobileStrings.MinInvestmentValueNotAvailable,
                    string.Format(MobileStrings.MinInvestmentValueNotAvailable_WarningMessage, _buildConfiguration.ProductName)).Show();
            }

            // The fees view model reuses the same minimum-investment source and the selected
            // account's deposit asset name and digit sources.
            FeesViewModel = _startCopyingFeesViewModelFactory.Create(
                follower.StrategyProvider,
                _minInvestmentValueSource,
                AccountSelectorViewModel.SelectedAccountDepositAssetNameValueSource,
                AccountSelectorViewModel.SelectedAccountDepositAssetDigitsValueSource);
        }

        /// <summary>
        /// Every condition must hold. For example, a ready follower with no errors and Amount 50
        /// still stays disabled until the stop-loss minimum has a value, and Amount 0 disables it
        /// regardless.
        /// </summary>
        private bool RestartCommandCanExecute()
        {
            return FollowerProvider?.Item is not null &&
                   FollowerProvider.IsReady &&
                   !HasErrors &&
                   Amount > decimal.Zero &&
                   MinEquityStopLoss.HasValue;
        }

        /// <summary>
        /// The suppression scope lives until the method ends, including across the await, so amount
        /// validation is held back for the whole service call.
        /// </summary>
        private async Task AddFundsAndRestartAsync()
        {
            using var _ = _restartCopyingAmountValidator.CreateValidationSuppressionScope();
            IFollower follower = FollowerProvider?.Item!;
            // Equity falls back to 0 when there is no equity source or no raw value.
            decimal equity = FollowerFormattedEquityValueSource?.RawValueSource.Value ?? 0m;
            ICIdTraderAccount followerAccount = AccountSelectorViewModel.SelectedAccount!.Account;

            // Comparing with true means only a true result counts as success; any other outcome
            // takes the refresh branch.
            if (await _restartCopyingService
                .AddFundsAndRestartCopyingAsync(
                    follower,
                    Amount,
                    SelectedAccountDepositCurrency.NotNull(),
                    equity,
                    ActionMenuLocation.ToAnalyticMethod(),
                    followerAccount,
                    MinEquityStopLoss.NotNull(),
                    CancellationToken.PublicToken)
                .HandleCancellationForValueTypeResult() == true)
            {
                // On success, the back stack is replaced with the follower details screen for this
                // follower, and Amount is cleared for the next use.
                _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(follower.Id));
                Amount = 0;
            }
            else
            {
                // Not awaited: funds are refreshed in the background, and a cancellation of that
                // refresh is handled there.
                RefreshAvailableFundsAsync().HandleCancellation();
            }
        }

        /// <summary>
        /// The base handling runs first, then the command's enabled state is re-evaluated, because
        /// HasErrors is one of its conditions.
        /// </summary>
        protected override void OnErrorsChanged()
        {
            base.OnErrorsChanged();
            RestartCopyingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Warnings and errors are disposed before the validator they were built on. Errors leave
        /// validation before disposal so the base no longer tracks a disposed child.
        /// </summary>
        protected override void DisposeValidationViewModels()
        {
            if (WarningsViewModel is not null)
            {
                WarningsViewModel?.Dispose();
                WarningsViewModel = null;
            }
            if (ErrorsViewModel is not null)
            {
                RemoveChildrenFromValidation(ErrorsViewModel);
                ErrorsViewModel?.Dispose();
                ErrorsViewModel = null;
            }

            _canRestartCopyValidator?.Dispose();
            _canRestartCopyValidator = null;
        }

        private void RaiseCommandCanExecuteChanged()
        {
            RestartCopyingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Releases the commands and the child view model fields, then the validator and the
        /// stop-loss source with its handler removed, and calls the base Dispose last.
        /// </summary>
        public override void Dispose()
        {
            RestartCopyingCommand.Dispose();
            OpenAmountTooltipCommand.Dispose();

            _restartCopyingFeesViewModelField.Dispose();
            _restartCopyingErrorsViewModelField.Dispose();
            _restartCopyingWarningsViewModelField.Dispose();

            _canRestartCopyValidator?.Dispose();
            _canRestartCopyValidator = null;

            if (_minEquityStopLossValueSource is not null)
            {
                _minEquityStopLossValueSource.Invalidated -= RaiseCommandCanExecuteChanged;
                _minEquityStopLossValueSource.Dispose();
                _minEquityStopLossValueSource = null;
            }

            base.Dispose();
        }
    }
}
