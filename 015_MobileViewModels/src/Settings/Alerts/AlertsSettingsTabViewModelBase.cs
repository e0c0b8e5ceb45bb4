/*
 * Base view model for the alerts settings tab. It builds the notification settings and email
 * confirmation child view models from factories and exposes four calculated values that bindings
 * read. IsEnabled and TabInfoMessage follow whether the current account is shared with the user,
 * and they are refreshed when that value source raises Invalidated. The email text is refreshed on
 * each LoggedIn event of the connection status provider. ShowEmailConfirmationBlock depends only
 * on build configuration and is never refreshed after creation. The instance owns the value source
 * and both child view models, and Dispose unsubscribes from events before releasing them.
 */
#nullable enable

using System;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.ValueSources;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Settings.Alerts
{
	public abstract class AlertsSettingsTabViewModelBase : TabViewModel, IAlertsSettingsTabViewModel
	{
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
		private readonly ICalculatedField<string?> _ctraderIdEmail;
		private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
		private readonly ICalculatedField<bool> _isEnabled;
		private readonly ICalculatedField<bool> _showEmailConfirmationBlock;
		private readonly ICalculatedField<string?> _tabInfoMessage;

		protected AlertsSettingsTabViewModelBase(
			Func<ICurrentTradeAccountNotificationsSettingsViewModel> currentTradeAccountNotificationsSettingsViewModelFactory,
			Func<IEmailConfirmationViewModel> emailConfirmationViewModelFactory,
			IBuildConfiguration buildConfiguration,
			ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
		{
			_buildConfiguration = buildConfiguration;
			_cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
			// The value source comes from a factory, so this instance owns it and disposes it in
			// Dispose.
			_currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();
			CurrentTradeAccountNotificationsSettings = currentTradeAccountNotificationsSettingsViewModelFactory();
			EmailConfirmationViewModel = emailConfirmationViewModelFactory();
			_ctraderIdEmail = CalculatedFields.CreateCalculatedField<string?>(
				this,
				nameof(CTraderIdEmail),
				GetCTraderIdEmail);
			_tabInfoMessage = CalculatedFields.CreateCalculatedField<string?>(
				this,
				nameof(TabInfoMessage),
				GetSharingStatusMessageText);
			// Only an explicit true disables editing. A null value is treated like false, so
			// IsEnabled stays true.
			_isEnabled = CalculatedFields.CreateCalculatedField(
				this,
				nameof(IsEnabled),
				() => !(_currentAccountIsSharedWithMeValueSource.Value == true));
			_showEmailConfirmationBlock = CalculatedFields.CreateCalculatedField(
				this,
				nameof(ShowEmailConfirmationBlock),
				() => !_buildConfiguration.IsBrokerOAuthEnabled);
			// The subscriptions are made after every calculated field exists, so a handler never
			// refreshes an unassigned field.
			_currentAccountIsSharedWithMeValueSource.Invalidated += OnCurrentAccountIsSharedWithMeChanged;
			_cIdMainConnectionStatusProvider.LoggedIn += OnLoggedIn;
		}

		public override string AnalyticScreenId => "AlertsSettings";

		public override string Title => MobileStrings.Alerts;

		public ICurrentTradeAccountNotificationsSettingsViewModel CurrentTradeAccountNotificationsSettings { get; }

		public IEmailConfirmationViewModel EmailConfirmationViewModel { get; }

		public string? CTraderIdEmail => _ctraderIdEmail.Value;

		public override string TabInfoMessage => _tabInfoMessage.Value;

		public bool IsEnabled => _isEnabled.Value;

		public bool ShowEmailConfirmationBlock => _showEmailConfirmationBlock.Value;

		private void OnCurrentAccountIsSharedWithMeChanged()
		{
			_isEnabled.Refresh();
			_tabInfoMessage.Refresh();
		}

		private string? GetSharingStatusMessageText()
		{
			// When the account is not shared (false or null), this returns an empty string rather
			// than null, so the message text is empty.
			return _currentAccountIsSharedWithMeValueSource.Value == true
				? MobileStrings.YouCantEditAnyNotificationSettingsForSharedAccount
				: string.Empty;
		}

		private void OnLoggedIn(CIdLoggedInEventArgs cIdLoggedInEventArgs)
		{
			_ctraderIdEmail.Refresh();
		}

		private string? GetCTraderIdEmail()
		{
			// Yields null while no user is logged in. Otherwise the localized template is filled
			// with the build's configured id name and the user's email.
			var cIdUser = _cIdMainConnectionStatusProvider.LoggedInUser;
			return cIdUser != null
				? string.Format(MobileStrings.EmailAlertsView_cTraderIdEmail, _buildConfiguration.CTraderIdName, cIdUser.Email)
				: null;
		}

		public override void Dispose()
		{
			// Handlers are detached before the value source is disposed, so no refresh runs
			// against a disposed source.
			_cIdMainConnectionStatusProvider.LoggedIn -= OnLoggedIn;
			_currentAccountIsSharedWithMeValueSource.Invalidated -= OnCurrentAccountIsSharedWithMeChanged;
			_currentAccountIsSharedWithMeValueSource.Dispose();
			EmailConfirmationViewModel.Dispose();
			CurrentTradeAccountNotificationsSettings.Dispose();
			base.Dispose();
		}
	}
}
