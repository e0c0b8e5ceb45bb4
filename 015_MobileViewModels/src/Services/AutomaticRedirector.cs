/*
 * Re-runs the redirection check for the currently selected app whenever trading-account readiness
 * or info, broker configuration, invite enabling or algo enabling changes. It navigates to the
 * returned app when there is one. Each event only starts a singular async operation, which runs
 * the check and the navigation with its own cancellation token. Dispose removes the subscriptions
 * and disposes the operation.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Algo;
using Mobile.Domain.Async;
using Mobile.Domain.Invite;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.Services.Apps;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.Services;

[Export(typeof(IAutomaticRedirector))]
public class AutomaticRedirector : IAutomaticRedirector
{
	public AutomaticRedirector(
		IAutomaticRedirectionTargetProvider automaticRedirectionTargetProvider,
		ISingularAsyncOperationFactory singularAsyncOperationFactory,
		ICurrentAppService currentAppService,
		IMultiAppNavigationService multiAppNavigationService,
		ITradingAccountInfoRepository tradingAccountInfoRepository,
		IBrokerConfigurationRepository brokerConfigurationRepository,
		IInviteAppEnabilityProvider inviteAppEnabilityProvider,
		IAlgoAppEnabilityProvider algoAppEnabilityProvider)
	{
		_automaticRedirectionTargetProvider = automaticRedirectionTargetProvider;
		_currentAppService = currentAppService;
		_multiAppNavigationService = multiAppNavigationService;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_inviteAppEnabilityProvider = inviteAppEnabilityProvider;
		_algoAppEnabilityProvider = algoAppEnabilityProvider;
		// The operation is created before the events are subscribed, because every handler calls
		// Start on it.
		_redirectIfNeededOperation = singularAsyncOperationFactory.Create(
			nameof(AutomaticRedirector),
			CheckAndRedirectIfNeeded);

		// No check runs at construction; the first redirection happens only when one of these
		// events fires.
		_tradingAccountInfoRepository.IsReadyChanged += CheckAndRedirectIfNeeded;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated += CheckAndRedirectIfNeeded;
		_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += CheckAndRedirectIfNeeded;
		_inviteAppEnabilityProvider.InviteAppEnabilityChanged += CheckAndRedirectIfNeeded;
		_algoAppEnabilityProvider.EnabilityChanged += CheckAndRedirectIfNeeded;
	}

	private void CheckAndRedirectIfNeeded()
	{
		_redirectIfNeededOperation.Start();
	}

	private async Task CheckAndRedirectIfNeeded(IPublicCancellationToken cancellationToken)
	{
		// The selected app is read when the operation runs, so it reflects any navigation made
		// before that point.
		var newAppKind = await _automaticRedirectionTargetProvider.CheckIfRedirectionNeeded(
			_currentAppService.SelectedApp,
			null,
			cancellationToken);
		// Null means stay where the user is; AppKind.None is still a value, and it is passed on to
		// NavigateTo.
		if (newAppKind != null)
		{
			await _multiAppNavigationService.NavigateTo(
				newAppKind.Value,
				null,
				cancellationToken);
		}
	}

	/// <summary>
	/// Unsubscribes from every event hooked in the constructor before disposing the operation, so
	/// these events no longer start it.
	/// </summary>
	public void Dispose()
	{
		_tradingAccountInfoRepository.IsReadyChanged -= CheckAndRedirectIfNeeded;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated -= CheckAndRedirectIfNeeded;
		_brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= CheckAndRedirectIfNeeded;
		_inviteAppEnabilityProvider.InviteAppEnabilityChanged -= CheckAndRedirectIfNeeded;
		_algoAppEnabilityProvider.EnabilityChanged -= CheckAndRedirectIfNeeded;
		_redirectIfNeededOperation.Dispose();
	}

	private readonly IAlgoAppEnabilityProvider _algoAppEnabilityProvider;
	private readonly IAutomaticRedirectionTargetProvider _automaticRedirectionTargetProvider;
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly ICurrentAppService _currentAppService;
	private readonly IInviteAppEnabilityProvider _inviteAppEnabilityProvider;
	private readonly IMultiAppNavigationService _multiAppNavigationService;
	private readonly ISingularAsyncOperation _redirectIfNeededOperation;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
}
