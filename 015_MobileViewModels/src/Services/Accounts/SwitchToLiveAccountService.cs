/*
 * Supplies the two hooks that SwitchToLiveAccountServiceBase calls. When no live account exists,
 * it opens the open-live-account page. After a switch, it tracks an analytics event with the
 * trader id and environment. The base class decides which hook runs and when.
 */
using Core.Container;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.ViewModels.CreateAccount.Live;

namespace Mobile.ViewModels.Services.Accounts
{
	[Export(ImplementingType = typeof(ISwitchToLiveAccountService))]
	public class SwitchToLiveAccountService : SwitchToLiveAccountServiceBase
	{
		private readonly IAnalyticService _analyticService;
		private readonly IOpenLiveAccountPageService _openLiveAccountPageService;

		public SwitchToLiveAccountService(
			ISwitchToLiveAccountProvider switchToLiveAccountProvider,
			IOpenLiveAccountPageService openLiveAccountPageService,
			IConnectionManager connectionManager,
			IGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings,
			IAnalyticService analyticService)
			: base(switchToLiveAccountProvider, connectionManager, createLiveAccountSettings)
		{
			_openLiveAccountPageService = openLiveAccountPageService;
			_analyticService = analyticService;
		}

		protected override void ShowCreateLiveAccount()
		{
			// The page is opened through InvokeOnceWhenReady on the page service itself instead of
			// a direct call, which ties the opening to that service's readiness.
			_openLiveAccountPageService
				.InvokeOnceWhenReady(() => { _openLiveAccountPageService.ShowOpenLiveAccountPage(); });
		}

		protected override void OnSwitchToLiveAccount(ICIdTraderAccount traderAccount)
		{
			// The base class calls this only after LoginToServerWithExistingAccount has been
			// called, so the event describes the account that login was requested for.
			_analyticService.Track(new MobileAccountSwitchedAnalyticEvent(traderAccount.TraderId,
				traderAccount.Environment));
		}
	}
}
