/*
 * Chooses the show-create-account-page service for the current build and forwards the whole
 * interface to it. The constructor builds the Elronex implementation when the build configuration
 * names the Elronex broker, and the general implementation otherwise, passing each the services it
 * needs. IsReady, IsReadyChanged, IsReadyChangedEvent and the two navigation-event methods pass
 * straight through, so handlers added here are attached to, and removed from, the chosen
 * implementation.
 */
using System;
using Core.Container;
using Mobile.Domain.Analytic.Amplitude;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Social;
using Mobile.Infrastructure.AgreementConfirm;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Connection.Managers.Elronex;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Connection.Managers
{
	[Export(typeof(IShowCreateAccountPageIfNoTradingAccountsService))]
	public sealed class ShowCreateAccountPageIfNoTradingAccountsServiceProvider : IShowCreateAccountPageIfNoTradingAccountsService
	{
		/// <summary>
		/// Set once in the constructor and never replaced, so subscriptions made through this class
		/// always reach the same object.
		/// </summary>
		private readonly IShowCreateAccountPageIfNoTradingAccountsService _implementation;

		/// <summary>
		/// Every service is injected even though each implementation uses only some of them. The
		/// general implementation takes eulaConfirmationService before navigationService, the
		/// reverse of this constructor's parameter order, so the two must be kept in step when
		/// either signature changes.
		/// </summary>
		public ShowCreateAccountPageIfNoTradingAccountsServiceProvider(
			ILoginableLinkedAccountRepository cloudCredentialsRepository,
			IGuiSettings<Core.GuiSettings.Model.CTID.CTIDSettingsSection> guiSettings,
			IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection> brokerOAuthSettings,
			IForegroundApplicationState foregroundApplicationState,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICreateFirstAccountInBrowserDialogService createFirstAccountInBrowserDialogService,
			ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
			IBuildConfiguration buildConfiguration,
			IOpenDemoAccountPageService openDemoAccountPageService,
			IOpenLiveAccountPageService openLiveAccountPageService,
			ITopViewModelService topViewModelService,
			Core.Tools.Threading.Dispatcher.IMainThreadDispatcher mainThreadDispatcher,
			ISponsorInfoRepository sponsorInfoRepository,
			INavigationService navigationService,
			IEulaConfirmationService eulaConfirmationService,
			IAmplitudeFlagsRepository amplitudeFlagsRepository,
			IBackStackInformationService backStackInformationService
			)
		{
			// The build configuration is read once, so the choice never changes for the life of
			// this object. The Elronex implementation receives only three of the injected
			// services.
			_implementation = buildConfiguration.IsElronexBroker
				? new ElronexShowCreateAccountPageIfNoTradingAccountsService(cloudCredentialsRepository, navigationService, eulaConfirmationService)
				: new ShowCreateAccountPageIfNoTradingAccountsService(
					cloudCredentialsRepository,
					guiSettings,
					brokerOAuthSettings,
					foregroundApplicationState,
					singularAsyncOperationFactory,
					createFirstAccountInBrowserDialogService,
					cIdMainConnectionStatusProvider,
					buildConfiguration,
					openDemoAccountPageService,
					openLiveAccountPageService,
					topViewModelService,
					mainThreadDispatcher,
					sponsorInfoRepository,
					eulaConfirmationService,
					navigationService,
					amplitudeFlagsRepository,
					backStackInformationService
					);
		}

		public bool IsReady => _implementation.IsReady;
		/// <summary>
		/// The custom accessors store no handlers in this class. Removing a handler works because
		/// it reaches the same implementation that the add reached.
		/// </summary>
		public event Action IsReadyChanged
		{
			add => _implementation.IsReadyChanged += value;
			remove => _implementation.IsReadyChanged -= value;
		}
		public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _implementation.IsReadyChangedEvent;

		public void StopRespondingToNavigationEvents()
		{
			_implementation.StopRespondingToNavigationEvents();
		}

		public void StartRespondingToNavigationEvents()
		{
			_implementation.StartRespondingToNavigationEvents();
		}

		/// <summary>
		/// Disposing releases the chosen implementation, and for the Elronex one that removes its
		/// three event subscriptions.
		/// </summary>
		public void Dispose()
		{
			((IDisposable)_implementation).Dispose();
		}
	}
}
