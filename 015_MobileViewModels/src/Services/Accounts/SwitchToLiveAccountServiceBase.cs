/*
 * Decides how a switch to a live account goes and reports the outcome as a SwitchToLiveResult.
 * TryToSwitchToLive returns Failed unless the account provider and the create-live-account
 * settings are both ready and the settings allow additional live accounts. It then asks the
 * provider for an account. If there is none, it calls ShowCreateLiveAccount. If there is one, it
 * logs in with it and then calls OnSwitchToLiveAccount. Subclasses must supply
 * ShowCreateLiveAccount and may override the post-switch hook.
 */
using Core.GuiSettings.Model.AccountCreation;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;

namespace Mobile.ViewModels.Services.Accounts
{
	public abstract class SwitchToLiveAccountServiceBase : ISwitchToLiveAccountService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SwitchToLiveAccountServiceBase));
		private readonly IConnectionManager _connectionManager;
		private readonly IGuiSettings<CreateLiveAccountSettingsSection> _createLiveAccountSettings;
		private readonly ISwitchToLiveAccountProvider _switchToLiveAccountProvider;

		protected SwitchToLiveAccountServiceBase(
			ISwitchToLiveAccountProvider switchToLiveAccountProvider,
			IConnectionManager connectionManager,
			IGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings)
		{
			_switchToLiveAccountProvider = switchToLiveAccountProvider;
			_connectionManager = connectionManager;
			_createLiveAccountSettings = createLiveAccountSettings;
		}

		public SwitchToLiveResult TryToSwitchToLive()
		{
			if (_switchToLiveAccountProvider.IsNotReady() || _createLiveAccountSettings.IsNotReady())
			{
				return SwitchToLiveResult.Failed;
			}

			// This is read only after the readiness check above, and when the flag is off the
			// result is Failed even if a live account already exists.
			if (!_createLiveAccountSettings.Section.AllowCreationOfAdditionalLiveAccounts)
			{
				return SwitchToLiveResult.Failed;
			}

			var credentials = _switchToLiveAccountProvider.Get();

			if (credentials is null)
			{
				ShowCreateLiveAccount();
				return SwitchToLiveResult.OpenedCreateLiveAccountWindow;
			}

			_logger.Info($"Switch to {credentials.TraderLogin} with CtId");
			_connectionManager.LoginToServerWithExistingAccount(credentials);

			OnSwitchToLiveAccount(credentials);

			return SwitchToLiveResult.SwitchedTradingAccountAccount;
		}

		protected abstract void ShowCreateLiveAccount();

		/// <summary>
		/// Empty by default, so nothing runs after a switch unless a subclass overrides it.
		/// </summary>
		protected virtual void OnSwitchToLiveAccount(ICIdTraderAccount credentials)
		{
		}
	}
}
