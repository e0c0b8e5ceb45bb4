/*
 * Decides whether navigation into the algo app must be redirected away. It first waits for the
 * enabling provider to be ready and returns false at once if the app is enabled. Otherwise it
 * shows a full-screen loader while waiting for the app to become enabled, and returns true only if
 * the app is still disabled.
 */
using Core.Container;
using Core.Tools.Cancellation;
using JetBrains.Annotations;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Services.Progress;

namespace Mobile.ViewModels.Services;

[Export(typeof(IAutomaticRedirectionFromAlgoTargetProvider))]
public class AutomaticRedirectionFromAlgoTargetProvider : ReadyStatusWrapper, IAutomaticRedirectionFromAlgoTargetProvider
{
	public AutomaticRedirectionFromAlgoTargetProvider(
		IAlgoAppEnabilityProvider algoAppEnabilityProvider,
		IFullScreenProgressService fullScreenProgressService)
		: base(algoAppEnabilityProvider)
	{
		_algoAppEnabilityProvider = algoAppEnabilityProvider;
		_fullScreenProgressService = fullScreenProgressService;
	}

	public async Task<bool> CheckIfRedirectionFromAlgoNeeded(IPublicCancellationToken cancellationToken)
	{
		await _algoAppEnabilityProvider.ReadyAsync(cancellationToken);
		if (_algoAppEnabilityProvider.IsEnabled)
		{
			return false;
		}

		var progressIndicator = _fullScreenProgressService.DisplayLoader();

		// Whatever this wait ends with, the enabled flag is read again afterwards to decide the
		// result.
		await _algoAppEnabilityProvider.TryWaitForBecomeEnabled(cancellationToken);
		progressIndicator.Stop();
		if (_algoAppEnabilityProvider.IsEnabled)
		{
			return false;
		}

		return true;
	}

	private readonly IAlgoAppEnabilityProvider _algoAppEnabilityProvider;
	private readonly IFullScreenProgressService _fullScreenProgressService;
}
