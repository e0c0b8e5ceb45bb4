/*
 * Tracks whether an Elronex user can proceed past account setup. It resets navigation to the
 * Elronex create-account page when the EULA service and the account repository are both ready but
 * no loginable accounts exist. The constructor subscribes to both services' IsReadyChanged and to
 * account list changes, then runs the check once so IsReady is set from the start. IsReady becomes
 * true only when both services are ready and at least one account exists, and it is false while
 * either service is not ready.
 */
using System.Linq;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.AgreementConfirm;
using Mobile.ViewModels.CreateAccount.Elronex;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Connection.Managers.Elronex
{
	public sealed class ElronexShowCreateAccountPageIfNoTradingAccountsService : Domain.Application.Ready.ReadyStatusProviderBase, IShowCreateAccountPageIfNoTradingAccountsService
	{
		private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
		private readonly INavigationService _navigationService;
		private readonly IEulaConfirmationService _eulaConfirmationService;

		public ElronexShowCreateAccountPageIfNoTradingAccountsService(
			ILoginableLinkedAccountRepository cloudCredentialsRepository,
			INavigationService navigationService,
			IEulaConfirmationService eulaConfirmationService)
		{
			_loginableLinkedAccountRepository = cloudCredentialsRepository;
			_navigationService = navigationService;
			_eulaConfirmationService = eulaConfirmationService;

			_loginableLinkedAccountRepository.IsReadyChanged += ShowElronexCreateAccountViewModelIfNeeded;
			_loginableLinkedAccountRepository.Accounts.Changed += OnLoginableAccountsChanged;
			_eulaConfirmationService.IsReadyChanged += ShowElronexCreateAccountViewModelIfNeeded;

			ShowElronexCreateAccountViewModelIfNeeded();
		}

		/// <summary>
		/// Both navigation hooks are empty, so this implementation ignores navigation start and
		/// stop requests.
		/// </summary>
		public void StopRespondingToNavigationEvents()
		{
		}

		public void StartRespondingToNavigationEvents()
		{
		}

		private void ShowElronexCreateAccountViewModelIfNeeded()
		{
			if (!_eulaConfirmationService.IsReady || !_loginableLinkedAccountRepository.IsReady)
			{
				IsReady = false;
				return;
			}

			var isAccountsEmpty = !_loginableLinkedAccountRepository.Accounts.Any();
			if (isAccountsEmpty)
			{
				IsReady = false;
				// Replaces the back stack with the create-account view model. A later readiness
				// change that still finds no accounts repeats this.
				_navigationService.SetBackStack(typeof(ElronexCreateAccountViewModel), null);
				return;
			}

			IsReady = true;
		}

		/// <summary>
		/// Unlike the full check, a change in the account list can only raise IsReady to true. An
		/// emptied list leaves IsReady as it was and does not navigate.
		/// </summary>
		private void OnLoginableAccountsChanged()
		{
			if (!_eulaConfirmationService.IsReady || !_loginableLinkedAccountRepository.IsReady)
				return;

			var isAccountsEmpty = !_loginableLinkedAccountRepository.Accounts.Any();
			if (isAccountsEmpty)
				return;

			IsReady = true;
		}

		public void Dispose()
		{
			_loginableLinkedAccountRepository.IsReadyChanged -= ShowElronexCreateAccountViewModelIfNeeded;
			_loginableLinkedAccountRepository.Accounts.Changed -= OnLoginableAccountsChanged;
			_eulaConfirmationService.IsReadyChanged -= ShowElronexCreateAccountViewModelIfNeeded;
		}
	}
}
