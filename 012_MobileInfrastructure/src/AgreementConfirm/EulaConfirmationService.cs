/*
 * Decides whether the EULA screen must be pushed, running one check at construction and again
 * whenever the agreement repository changes readiness or records a confirmation, startup
 * navigation moves past the login screen, or any navigation ends. IsReady becomes true only when
 * the EULA no longer blocks the app: the build needs no confirmation, the server list lacks Eula,
 * or the start screens already showed the terms. The check reads state owned by the repository,
 * the back stack and the top view model service, and it navigates only in its last step, after
 * every reason to wait has been ruled out.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.AgreementConfirmation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.AgreementConfirm;

[Export(InstanceKind.Shared, typeof(IEulaConfirmationService))]
public sealed class EulaConfirmationService : ReadyStatusProviderBase, IEulaConfirmationService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("EulaConfirmationService");
	private readonly IAgreementConfirmationRepository _agreementConfirmationRepository;
	private readonly IApplicationStartupHandler _applicationStartupHandler;
	private readonly IBackStackInformationService _backStackInformationService;
	private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly INavigationService _navigationService;
	private readonly ITopViewModelService _topViewModelService;

	public EulaConfirmationService(IBuildConfiguration buildConfiguration, IAgreementConfirmationRepository agreementConfirmationRepository, IBackStackInformationService backStackInformationService, IApplicationStartupHandler applicationStartupHandler, INavigationService navigationService, ITopViewModelService topViewModelService, IBrokerIsSuspendedProvider brokerIsSuspendedProvider)
		: base(ThreadKind.BoundToMainThread)
	{
		_navigationService = navigationService;
		_topViewModelService = topViewModelService;
		_brokerIsSuspendedProvider = brokerIsSuspendedProvider;
		_applicationStartupHandler = applicationStartupHandler;
		_buildConfiguration = buildConfiguration;
		_agreementConfirmationRepository = agreementConfirmationRepository;
		_backStackInformationService = backStackInformationService;
		_agreementConfirmationRepository.IsReadyChanged += OnAgreementConfirmationRepositoryIsReadyChanged;
		_agreementConfirmationRepository.Confirmed += OnAgreementConfirmationRepositoryConfirmed;
		_applicationStartupHandler.NavigatesEverywhereExceptLoginScreen += OnApplicationStartupHandlerNavigatesEverywhereExceptLoginScreen;
		_navigationService.NavigationEnded += OnNavigationServiceNavigationEnded;
		// Evaluates once at construction, so a state that is already complete is handled without
		// waiting for one of the events.
		TryShowAgreementConfirmation();
	}

	private void OnAgreementConfirmationRepositoryIsReadyChanged()
	{
		_logger.Info("AgreementConfirmationRepository IsReady changed");
		TryShowAgreementConfirmation();
	}

	private void OnAgreementConfirmationRepositoryConfirmed()
	{
		_logger.Info("AgreementConfirmationRepository Confirmed");
		TryShowAgreementConfirmation();
	}

	private void OnApplicationStartupHandlerNavigatesEverywhereExceptLoginScreen()
	{
		_logger.Info("ApplicationStartupHandler NavigatesEverywhereExceptLoginScreen");
		TryShowAgreementConfirmation();
	}

	private void OnNavigationServiceNavigationEnded()
	{
		_logger.Info("NavigationService NavigationEnded");
		TryShowAgreementConfirmation();
	}

	private void TryShowAgreementConfirmation()
	{
		_logger.Info("TryShowAgreementConfirmation");
		if (!_buildConfiguration.AgreementNeedConfirm)
		{
			_logger.Info("AgreementNeedConfirm is false");
			IsReady = true;
			return;
		}

		// Checked before repository readiness, so a EULA screen already on the back stack is not
		// pushed a second time; the service stays not ready while it is there.
		if (_backStackInformationService.ContainsAnyAssignableType(typeof(ViewModels.AgreementConfirm.IEulaViewModel)))
		{
			_logger.Info("Already on Eula screen");
			IsReady = false;
			return;
		}

		if (!_agreementConfirmationRepository.IsReady)
		{
			_logger.Info("AgreementConfirmationRepository is not ready");
			IsReady = false;
			return;
		}

		// GetAgreementsForConfirmation leaves Eula out after a confirmation on the current
		// connection, so this branch also reports ready once the user has confirmed.
		if (!_agreementConfirmationRepository.GetAgreementsForConfirmation().Any(agreementType => agreementType == AgreementType.Eula))
		{
			_logger.Info("No need to confirm Eula");
			IsReady = true;
			return;
		}

		// With the terms shown on start screens, the EULA is confirmed in the background without
		// awaiting the result, and readiness does not depend on whether that request succeeds.
		if (_buildConfiguration.ShowPPEulaTermsOnStartScreens)
		{
			_logger.Info("Already agreed on log-in screen");
			_ = _agreementConfirmationRepository.ConfirmAgreementAsync(AgreementType.Eula, PublicCancellationToken.None);
			IsReady = true;
			return;
		}

		// From here on the EULA is still owed, so the service stays not ready; the checks below
		// only postpone the push until a later event runs this method again.
		IsReady = false;
		// Without a navigatable top view model the push is skipped until a later event.
		if (_topViewModelService.TypeOfNavigatableViewModel == null)
		{
			return;
		}

		if (_backStackInformationService.ContainsAnyAssignableType(typeof(ViewModels.CId.IAuthenticationViewModelBase)))
		{
			_logger.Info("On IAuthenticationViewModelBase screen");
			return;
		}

		if (_brokerIsSuspendedProvider.IsCurrentBrokerSuspended())
		{
			_logger.Info("Current broker is suspended");
			return;
		}

		_logger.Info("Showing Eula screen");
		_navigationService.Push(typeof(ViewModels.AgreementConfirm.IEulaViewModel));
	}

	public void Dispose()
	{
		_agreementConfirmationRepository.IsReadyChanged -= OnAgreementConfirmationRepositoryIsReadyChanged;
		_agreementConfirmationRepository.Confirmed -= OnAgreementConfirmationRepositoryConfirmed;
		_applicationStartupHandler.NavigatesEverywhereExceptLoginScreen -= OnApplicationStartupHandlerNavigatesEverywhereExceptLoginScreen;
		_navigationService.NavigationEnded -= OnNavigationServiceNavigationEnded;
	}
}
