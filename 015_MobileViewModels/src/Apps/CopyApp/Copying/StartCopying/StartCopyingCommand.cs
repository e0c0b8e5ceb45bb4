/*
 * Builds and runs the command that starts copying a strategy from the start-copying screen. The
 * factory holds the global services and passes them, along with the strategy context, amount
 * source, validator and view model of one screen, into each new command. The command listens to
 * those sources so its enabled state follows them. On execution it checks the strategy, account
 * and minimum equity stop loss, may wait for a warning page on live accounts, and then calls the
 * copying service. It then either shows a success notification and resets navigation, or shows the
 * error and closes the screen; Dispose unhooks the listeners and cancels a start still in flight.
 */
using Core.Binding.Core;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Errors;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStartCopyingCommand : IMobileCommand, IDisposable;

/// <summary>
/// Registered as one global instance; it keeps only the shared services, while everything tied to a
/// single screen comes in through Create.
/// </summary>
[Export(InstanceKind.Global, typeof(IStartCopyingCommandFactory))]
public sealed class StartCopyingCommandFactory : IStartCopyingCommandFactory
{
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly ICopyingManagementService _copyingManagementService;
	private readonly IEquityStopLossValueSourceFactory _equityStopLossValueSourceFactory;
	private readonly INavigationService _navigationService;
	private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
	private readonly IStartCopyingNotificationsFactory _startCopyingNotificationsFactory;

	public StartCopyingCommandFactory(ICopyingManagementService copyingManagementService, IStartCopyingNotificationsFactory startCopyingNotificationsFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		INavigationService navigationService, IBrokerConfigurationRepository brokerConfigurationRepository, IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory)
	{
		_copyingManagementService = copyingManagementService;
		_startCopyingNotificationsFactory = startCopyingNotificationsFactory;
		_privateCancellationTokenFactory = privateCancellationTokenFactory;
		_navigationService = navigationService;
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_equityStopLossValueSourceFactory = equityStopLossValueSourceFactory;
	}

	/// <summary>
	/// Each call returns a new command that subscribes to the passed sources, so the caller owns it
	/// and must dispose it to release those subscriptions.
	/// </summary>
	public IStartCopyingCommand Create(IStrategyContext strategyContext, IAmountVariableValueSource amountValueSource, IStartCopyingViewModelValidator startCopyingViewModelValidator, IStartCopyingViewModel startCopyingViewModel)
	{
		return new StartCopyingCommand(strategyContext, amountValueSource, startCopyingViewModelValidator, _copyingManagementService,
			startCopyingViewModel, _navigationService, _startCopyingNotificationsFactory, _privateCancellationTokenFactory, _brokerConfigurationRepository, _equityStopLossValueSourceFactory);
	}
}

public sealed class StartCopyingCommand : MobileCommandBase, IStartCopyingCommand
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(StartCopyingCommand));
	private readonly IAmountVariableValueSource _amountValueSource;
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly ICopyingManagementService _copyingManagementService;
	private readonly IPrivateCancellationToken _instanceCancellationToken;
	private readonly IMinEquityStopLossValueSource _minEquityStopLossValueSource;
	private readonly INavigationService _navigationService;
	private readonly IStartCopyingNotificationsFactory _startCopyingNotificationsFactory;
	private readonly IStartCopyingViewModel _startCopyingViewModel;
	private readonly IStartCopyingViewModelValidator _startCopyingViewModelValidator;

	private readonly IStrategyContext _strategyContext;
	/// <summary>
	/// Set for the whole run, including the wait on the warning page and on the service, and read
	/// by CanExecuteForMainThread to keep the button disabled meanwhile.
	/// </summary>
	private bool _isCommandExecuting;

	public StartCopyingCommand(
		IStrategyContext strategyContext,
		IAmountVariableValueSource amountValueSource,
		IStartCopyingViewModelValidator startCopyingViewModelValidator,
		ICopyingManagementService copyingManagementService,
		IStartCopyingViewModel startCopyingViewModel,
		INavigationService navigationService,
		IStartCopyingNotificationsFactory startCopyingNotificationsFactory,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IBrokerConfigurationRepository brokerConfigurationRepository,
		IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory)
		: base(true, false)
	{
		_strategyContext = strategyContext;
		_amountValueSource = amountValueSource;
		_copyingManagementService = copyingManagementService;
		_startCopyingViewModel = startCopyingViewModel;
		_navigationService = navigationService;
		_startCopyingNotificationsFactory = startCopyingNotificationsFactory;
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_startCopyingViewModelValidator = startCopyingViewModelValidator;
		// The minimum equity stop loss follows the account chosen in the selector; this command
		// owns the source and disposes it in Dispose.
		_minEquityStopLossValueSource = equityStopLossValueSourceFactory.CreateMinEquityStopLossValueSourceForSelectedAccount(_startCopyingViewModel.AccountSelectorViewModel);
		// Private token owned by this command: its public token goes to the service call, and
		// Dispose cancels it.
		_instanceCancellationToken = privateCancellationTokenFactory.Create();

		// Each of these sources feeds CanExecuteForMainThread, so any change re-evaluates whether
		// the button is enabled; all five handlers are removed again in Dispose.
		_amountValueSource.Invalidated += RaiseCanExecuteChanged;
		_startCopyingViewModel.ErrorsChanged += RaiseCanExecuteChanged;
		_startCopyingViewModel.AccountSelectorViewModel.SelectedAccountChanged += RaiseCanExecuteChanged;
		_strategyContext.Updated += RaiseCanExecuteChanged;
		_minEquityStopLossValueSource.Invalidated += RaiseCanExecuteChanged;
	}

	/// <summary>
	/// async void lets this entry point await the flow; a second tap while the flag is set is
	/// ignored.
	/// </summary>
	protected override async void ExecuteForMainThread()
	{
		if (_isCommandExecuting)
		{
			return;
		}

		_isCommandExecuting = true;
		await StartCopying();
		_isCommandExecuting = false;
		// CanExecute reads the flag, so a start cancelled on the confirmation page leaves the button enabled again.
		RaiseCanExecuteChanged();
	}

	private async Task StartCopying()
	{
		// These three checks repeat conditions of CanExecuteForMainThread, so a failure here is
		// only logged and nothing is started.
		var strategyProvider = _strategyContext.Value;
		if (strategyProvider == null)
		{
			_logger.DevError("Strategy should not be empty.");
			return;
		}

		var selectedAccount = _startCopyingViewModel.AccountSelectorViewModel.SelectedAccount;
		if (selectedAccount == null)
		{
			_logger.DevError("Account should not be empty.");
			return;
		}

		if (!_minEquityStopLossValueSource.Value.HasValue)
		{
			_logger.DevError("Min equityStopLossValue should not be empty.");
			return;
		}

		// The scope from the validator stays open across the warning page wait and the service
		// call, and is disposed when the flow ends on any path.
		using (_startCopyingViewModelValidator.CreateValidationSuppressionScope())
		{
			// Inputs are read once here, so changes made while the warning page is open do not
			// alter the values sent to the service.
			var amountToDeposit = _amountValueSource.Value;
			var account = selectedAccount.Account;
			var equityStopLoss = _minEquityStopLossValueSource.Value.Value;
			// Handed to the warning page as Task; the result awaited from it decides whether the
			// start goes ahead.
			var tcs = new TaskCompletionSource<StartCopyingWarningResult>();

			// The warning page appears only for live accounts whose broker configuration asks for
			// follower confirmation; other accounts go straight to the service.
			if (account.IsLive && IsNeedToShowConfirmationScreen(account))
			{
				_navigationService.Push(typeof(StartCopyingWarningPageViewModel),
				                        new StartCopyingWarningViewModelParameters
				                        {
					                        BrokerTitle = account.BrokerTitle,
					                        StrategyName = strategyProvider.Name,
					                        Task = tcs
				                        });
				// Cancelling on the warning page ends the flow without calling the service.
				if (await tcs.Task == StartCopyingWarningResult.Canceled)
				{
					return;
				}
			}

			// Passing the public token lets Dispose abort the call when the screen goes away.
			var startCopyingResult = await _copyingManagementService.StartCopyingAsync(strategyProvider, amountToDeposit, equityStopLoss, account, _instanceCancellationToken.PublicToken)
			                                                        .HandleCancellation();

			// If the command was disposed meanwhile, no notification or navigation is done.
			if (_instanceCancellationToken.IsCanceled)
			{
				_isCommandExecuting = false;
				return;
			}

			if (startCopyingResult.NotNull().Succeed)
			{
				_startCopyingNotificationsFactory.CreateCopyingStartedNotification(strategyProvider).Show();
				// Resetting the amount to zero also makes CanExecuteForMainThread false, since it
				// requires an amount above zero.
				_amountValueSource.SetValue(decimal.Zero);
				// The back stack is replaced with one that ends on the new follower's details,
				// using the id returned by the service.
				_navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(startCopyingResult.StrategyFollowerId));
			}
			else
			{
				// On failure the service's error description is shown and the start screen is
				// closed.
				_startCopyingNotificationsFactory.CreateCopyingNotStartedNotification(startCopyingResult.NotNull().Error.Description).Show();
				_navigationService.TryDisposeAndClose(_startCopyingViewModel);
			}
		}
	}

	/// <summary>
	/// True only when the broker name is found in the configuration set and its
	/// CreateFollowerConfirmation flag is true; a missing entry, a null entry or a false flag all
	/// skip the warning page.
	/// </summary>
	private bool IsNeedToShowConfirmationScreen(ICIdTraderAccount cIdTraderAccount)
	{
		return _brokerConfigurationRepository.Set.TryGetValue(cIdTraderAccount.BrokerName, out var brokerConfiguration) && brokerConfiguration?.CreateFollowerConfirmation is true;
	}

	/// <summary>
	/// Example: with no errors, an account selected, no run in progress, a strategy loaded and a
	/// minimum stop loss known, an amount of 0 keeps the button disabled while 100 enables it.
	/// </summary>
	protected override bool CanExecuteForMainThread()
	{
		return !_startCopyingViewModel.HasErrors && _startCopyingViewModel.AccountSelectorViewModel.SelectedAccount != null && !_isCommandExecuting && _amountValueSource.Value > decimal.Zero && _strategyContext.Value != null &&
		       _minEquityStopLossValueSource.Value.HasValue;
	}

	/// <summary>
	/// Handlers are removed before the owned stop loss source is disposed, and cancelling the token
	/// makes a StartCopying still awaiting the service return early.
	/// </summary>
	public override void Dispose()
	{
		_amountValueSource.Invalidated -= RaiseCanExecuteChanged;
		_startCopyingViewModel.ErrorsChanged -= RaiseCanExecuteChanged;
		_startCopyingViewModel.AccountSelectorViewModel.SelectedAccountChanged -= RaiseCanExecuteChanged;
		_strategyContext.Updated -= RaiseCanExecuteChanged;
		_minEquityStopLossValueSource.Invalidated -= RaiseCanExecuteChanged;
		_minEquityStopLossValueSource.Dispose();
		_instanceCancellationToken.Cancel();
		base.Dispose();
	}
}
