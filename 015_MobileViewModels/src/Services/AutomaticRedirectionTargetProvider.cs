/*
 * Maps the app the user is about to open onto a redirection target. Each app kind has its own
 * check of whether it is unavailable: broker configuration, build flags, invite or algo enabling,
 * or the funds-management action. When redirection is needed, the target is the last shown app, or
 * AppKind.None when the last shown app is the one being opened. Null is returned when no
 * redirection is needed.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Extensions;
using Mobile.Domain.Invite;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services;

[Export(typeof(IAutomaticRedirectionTargetProvider))]
public sealed class AutomaticRedirectionTargetProvider : IAutomaticRedirectionTargetProvider
{
	public AutomaticRedirectionTargetProvider(
		IFundsManagementActionCalculator fundsManagementActionCalculator,
		IBrokerConfigurationRepository brokerConfigurationRepository,
		IInviteAppEnabilityProvider inviteAppEnabilityProvider,
		IAutomaticRedirectionFromAlgoTargetProvider fromAlgoFromAlgoRedirectionService,
		IBuildConfiguration buildConfiguration,
		ILastShownAppPersistenceService lastShownAppPersistenceService)
	{
		_fundsManagementActionCalculator = fundsManagementActionCalculator;
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_inviteAppEnabilityProvider = inviteAppEnabilityProvider;
		_fromAlgoRedirectionService = fromAlgoFromAlgoRedirectionService;
		_buildConfiguration = buildConfiguration;
		_lastShownAppPersistenceService = lastShownAppPersistenceService;
	}

	/// <summary>
	/// Trade and None never redirect, and an unknown kind throws. Example: Copy is requested and
	/// copy is disabled by the broker; a last shown app of Trade gives Trade, while a last shown
	/// app of Copy gives None.
	/// </summary>
	public async Task<AppKind?> CheckIfRedirectionNeeded(AppKind appToNavigateTo, object? parameters, IPublicCancellationToken cancellationToken)
	{
		var shouldRedirect = appToNavigateTo switch
		{
			AppKind.None => false,
			AppKind.Trade => false,
			AppKind.Copy => CheckIfRedirectionFromCopyNeeded(),
			AppKind.Chat => CheckIfRedirectionFromChatNeeded(),
			AppKind.Blotter => CheckIfRedirectionFromBlotterNeeded(),
			AppKind.FundsManagement => await CheckIfRedirectionFromFundsManagementNeeded(cancellationToken),
			AppKind.Algo => await CheckIfRedirectionFromAlgoNeeded(cancellationToken),
			AppKind.Invite => CheckIfRedirectionFromInviteAppNeeded(),
			_ => throw new ArgumentOutOfRangeException(nameof(appToNavigateTo), appToNavigateTo, null),
		};

		if (!shouldRedirect)
		{
			return null;
		}

		if (_lastShownAppPersistenceService.AppKind == appToNavigateTo)
		{
			return AppKind.None;
		}

		return _lastShownAppPersistenceService.AppKind;
	}

	private bool CheckIfRedirectionFromCopyNeeded()
	{
		// Copy and Blotter read the current broker configuration at call time, so a configuration
		// change gives a different answer on the next call.
		return !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsCopyEnabled;
	}

	private bool CheckIfRedirectionFromChatNeeded()
	{
		return !_buildConfiguration.ChatEnabled;
	}

	private bool CheckIfRedirectionFromBlotterNeeded()
	{
		return !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBlotterEnabled;
	}

	/// <summary>
	/// Waits at most RedirectionTimeoutMilliseconds (300 ms) for the algo provider to become ready.
	/// If it is still not ready, the answer defaults to no redirection, so a slow provider delays
	/// navigation by at most that long here.
	/// </summary>
	private async Task<bool> CheckIfRedirectionFromAlgoNeeded(IPublicCancellationToken publicCancellationToken)
	{
		await Task.WhenAny(
			_fromAlgoRedirectionService.ReadyAsync(publicCancellationToken),
			Task.Delay(RedirectionTimeoutMilliseconds));

		if (_fromAlgoRedirectionService.IsNotReady())
		{
			return false;
		}

		// Once the provider is ready, this inner check may still wait, with a loader shown, for
		// the algo app to become enabled.
		return await _fromAlgoRedirectionService.CheckIfRedirectionFromAlgoNeeded(publicCancellationToken);
	}

	/// <summary>
	/// Redirects away from funds management whenever no funds-management action is available, as
	/// calculated with a null first argument.
	/// </summary>
	private async Task<bool> CheckIfRedirectionFromFundsManagementNeeded(IPublicCancellationToken publicCancellationToken)
	{
		var fundsManagementAction = await _fundsManagementActionCalculator.GetAvailableFundsManagementAction(
			null,
			publicCancellationToken);
		if (fundsManagementAction == FundsManagementAction.None)
		{
			return false;
		}

		return true;
	}

	private bool CheckIfRedirectionFromInviteAppNeeded()
	{
		return !_inviteAppEnabilityProvider.IsInviteAppEnabled;
	}

	private const int RedirectionTimeoutMilliseconds = 300;
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly IAutomaticRedirectionFromAlgoTargetProvider _fromAlgoRedirectionService;
	private readonly IFundsManagementActionCalculator _fundsManagementActionCalculator;
	private readonly IInviteAppEnabilityProvider _inviteAppEnabilityProvider;
	private readonly ILastShownAppPersistenceService _lastShownAppPersistenceService;
}
