/*
 * Adds money to an existing copy follower on top of the shared base, which supplies the follower,
 * the account selector, the amount and the available funds. This class adds the deposit command,
 * an amount tooltip command and a warning flag. The deposit command is enabled only while the
 * follower and the funds service are ready, the amount is positive and validation reports no
 * errors. Changes in readiness or in errors make the command check this again. Running it calls
 * the funds service and shows a result popup for any outcome that is not cancelled. Only a Done
 * result goes on to track analytics, reset the back stack to the follower's details and clear the
 * amount.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Copy;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Analytic.Extensions;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;
using System.Threading.Tasks;
using static Core.Tools.Threading.SafeFields.CalculatedFields;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

/// <summary>
/// Transient, so each resolution gets a new instance with its own event subscriptions and its own
/// cancellation token created by the base.
/// </summary>
[Export(InstanceKind.Transient, typeof(IAddFundsViewModel), typeof(AddFundsViewModel))]
public sealed class AddFundsViewModel : AddFundsViewModelBase, IAddFundsViewModel
{
  private readonly IAddFundsResultsNotificationFactory _addFundsResultsNotificationFactory;
  private readonly IAddFundsValidator _addFundsValidator;
  private readonly IAnalyticService _analyticService;
  private readonly IFollowerFundsManagementService _followerFundsManagementService;
  /// <summary>
  /// Refreshed in CreateCurrencyViewModels, which runs on initialization and again whenever the
  /// follower item is updated or replaced.
  /// </summary>
  private readonly ICalculatedField<bool> _isWarningMessageVisibleField;
  private readonly INavigationService _navigationService;

  public AddFundsViewModel(
    Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
    IFollowerRepository followerRepository,
    IMobileRelayCommandFactory mobileRelayCommandFactory,
    IAsyncMobileRelayCommandWithBusyFactory asyncMobileRelayCommandWithBusyFactory,
    IFollowerFormattedEquityValueSourceFactory followerFormattedEquityValueSourceFactory,
    Func<IFollower, IFollowerCurrencyNameValueSource> followerCurrencyNameValueSourceFactory,
    IMainThreadDispatcher mainThreadDispatcher,
    IAddFundsValidator addFundsValidator,
    IAddFundsResultsNotificationFactory addFundsResultsNotificationFactory,
    INavigationService navigationService,
    IFollowerFundsManagementService followerFundsManagementService,
    IFollowerItemProviderFactory followerItemProviderFactory,
    IAutoCloseFollowerScreenServiceFactory autoCloseFollowerScreenServiceFactory,
    Instrumentation.Formatting.IMoneyFormatter moneyFormatter,
    Core.Tools.Cancellation.IPrivateCancellationTokenFactory privateCancellationTokenFactory,
    Func<IFollower, IFollowerCurrencyDigitsValueSource> followerCurrencyDigitsValueSourceFactory,
    IAvailableFundsService availableFundsService,
    IAccountSelectorViewModelFactory accountSelectorItemViewModelFactory,
    IAnalyticService analyticService,
    ISingleStatePopupNotificationFactory popupNotificationFactory,
    IStrategyFollowerDetectionService strategyFollowerDetectionService,
    Func<Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector.IParentAccountsPlantsRepository> parentAccountsPlantsRepositoryFactory,
    IStrategyContextFactory strategyContextFactory,
    Func<Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector.IParentAccountsPlantsRepository, IStrategyContext, IStartCopyingAccountFilter> startCopyingAccountFilterFactory,
    ICopyAccountScreenSwitcherService copyAccountScreenSwitcherService,
    Validation.IValidationAdapterFactory validationAdapterFactory)
    : base(
      strategyProviderTitleViewModelFactory, followerRepository, followerFormattedEquityValueSourceFactory,
      followerCurrencyNameValueSourceFactory, mainThreadDispatcher, followerItemProviderFactory,
      autoCloseFollowerScreenServiceFactory, moneyFormatter, privateCancellationTokenFactory,
      followerCurrencyDigitsValueSourceFactory, availableFundsService, accountSelectorItemViewModelFactory,
      popupNotificationFactory, strategyFollowerDetectionService, parentAccountsPlantsRepositoryFactory,
      strategyContextFactory, startCopyingAccountFilterFactory, copyAccountScreenSwitcherService,
      validationAdapterFactory)
  {
    _addFundsValidator = addFundsValidator;
    _addFundsResultsNotificationFactory = addFundsResultsNotificationFactory;
    _navigationService = navigationService;
    _followerFundsManagementService = followerFundsManagementService;
    _analyticService = analyticService;

    _isWarningMessageVisibleField = CreateCalculatedField<bool>(this, nameof(IsWarningMessageVisible),
      CalculateIsWarningMessageVisibility);

    SetValidator(_addFundsValidator);

    // AddFundsCanExecute gates the command. Because that check depends on external state, it is
    // re-queried through RaiseCanExecuteChanged from IsReadyChanged and OnErrorsChanged.
    AddFundsCommand = asyncMobileRelayCommandWithBusyFactory.Create(AddFunds, AddFundsCanExecute);

    OpenAmountTooltipCommand = mobileRelayCommandFactory.Create(
      () => addFundsResultsNotificationFactory.CreateAmountTooltipNotification().ShowWithLowestPriority());

    // Removed again in Dispose, before the command itself is disposed.
    _followerFundsManagementService.IsReadyChanged += RaiseAddCommandCanExecuteChanged;
  }

  public override string AnalyticScreenId => "AddFunds";
  public override string Title => MobileStrings.AddFunds.ToTitleCase();
  public IMobileCommand OpenAmountTooltipCommand { get; }
  public IAsyncMobileRelayCommandWithBusy AddFundsCommand { get; }
  public bool IsWarningMessageVisible => _isWarningMessageVisibleField.Value;

  /// <summary>
  /// Runs after the base has rebuilt the currency view models for the current follower, so the
  /// warning reflects that follower's latest status.
  /// </summary>
  protected override void CreateCurrencyViewModels()
  {
    base.CreateCurrencyViewModels();
    _isWarningMessageVisibleField.Refresh();
  }

  /// <summary>
  /// Returns false while no follower is loaded; otherwise returns true only for the
  /// StartCopyingFailed status.
  /// </summary>
  private bool CalculateIsWarningMessageVisibility()
  {
    if (FollowerProvider?.Item is null)
      return false;

    return FollowerProvider.Item.FollowerStatus == FollowerStatus.StartCopyingFailed;
  }

  private bool AddFundsCanExecute()
  {
    // Copied to a local so that the null checks and IsReady all read the same provider instance.
    // For example, an Amount of 0 or any validation error keeps the command disabled even when
    // everything is ready.
    var followerProvider = FollowerProvider;
    return followerProvider is not null && followerProvider.Item is not null && followerProvider.IsReady &&
           _followerFundsManagementService.IsReady && Amount > 0 && !HasErrors;
  }

  private async Task AddFunds()
  {
    // The suppression scope covers the whole method, including the final reset of Amount to 0, and
    // ends when the method returns.
    using var validationSuppressionScope = _addFundsValidator.CreateValidationSuppressionScope();

    // Captured once, so the notification, analytics and back stack all use the same follower even
    // if the provider's item changes during the await.
    var follower = FollowerProvider?.Item;
    var depositResult = await _followerFundsManagementService
      .AddFundsAsync(follower, Amount, CancellationToken.PublicToken)
      .HandleCancellationForValueTypeResult();
    // A cancelled token or a null result ends the method quietly, with no popup.
    if (CancellationToken.IsCanceled || depositResult is null)
      return;

    // Every outcome that reaches this point gets a popup, whether it succeeded or failed; only
    // Done continues past the next check.
    ShowAddFundsNotification(depositResult.Value, follower);
    if (depositResult != DepositInvestmentResult.Done)
      return;

    SendAnalytics(follower, Amount);

    // After a successful deposit, navigating back leads to this follower's details.
    _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(follower.Id));

    // Resetting the amount also disables the command, because AddFundsCanExecute requires Amount >
    // 0.
    Amount = 0;
  }

  /// <summary>
  /// Missing values do not block the popup: the currency name falls back to an empty string and the
  /// trade login may be null. The factory may return no notification, in which case nothing is
  /// shown.
  /// </summary>
  private void ShowAddFundsNotification(DepositInvestmentResult depositResult, IFollower follower)
  {
    var strategyProviderName = follower.GetStrategyProviderName();
    var currencyName = CurrencyNameViewModel?.Value ?? string.Empty;
    var tradeLogin = AccountSelectorViewModel.SelectedAccount?.Account.TraderLogin;

    _addFundsResultsNotificationFactory
      .CreateResultNotification(depositResult, strategyProviderName, tradeLogin, currencyName, Amount)
      ?.Show();
  }

  /// <summary>
  /// The amount is passed in from AddFunds, where it is read before Amount is reset to 0.
  /// </summary>
  private void SendAnalytics(IFollower follower, decimal amount)
  {
    var strategyProvider = follower.StrategyProvider;
    var strategyProviderDetails = strategyProvider.Details;

    var followerEquity = FollowerFormattedEquityValueSource?.RawValueSource.Value;
    // Tracking is skipped entirely when the equity value or the strategy provider details are not
    // yet available.
    if (followerEquity is null || strategyProviderDetails is null)
      return;

    _analyticService.Track(
      new StrategyAddFundsEvent(
        strategyProvider.Id, strategyProviderDetails.CreationUtcTime,
        strategyProviderDetails.ProviderAllTimeTwroi, strategyProviderDetails.Leverage,
        strategyProviderDetails.DepositCurrency,
        strategyProviderDetails.IsLive, ActionMenuLocation.ToAnalyticMethod(),
        followerEquity.Value, amount, strategyProvider.Name));
  }

  private void RaiseAddCommandCanExecuteChanged() => AddFundsCommand.RaiseCanExecuteChanged();

  /// <summary>
  /// A change in validation errors flips the !HasErrors term of AddFundsCanExecute, so the
  /// command's state is re-evaluated.
  /// </summary>
  protected override void OnErrorsChanged()
  {
    base.OnErrorsChanged();
    AddFundsCommand.RaiseCanExecuteChanged();
  }

  public override void Dispose()
  {
    // Unsubscribed first so that a late IsReadyChanged cannot reach the command after it has been
    // disposed.
    _followerFundsManagementService.IsReadyChanged -= RaiseAddCommandCanExecuteChanged;
    AddFundsCommand.Dispose();
    base.Dispose();
  }
}
