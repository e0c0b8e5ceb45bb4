/*
 * Drives the email-statement toggle. Its value comes from a send-statement value source, and each
 * user change goes to the email statement alert service. If a change fails, the toggle snaps back
 * to the source's value. A subtitle shows on or off text that follows the toggle. The row is
 * enabled only when the email is confirmed and the current account is not shared with the user.
 * The constructor subscribes to the sending and sharing sources, and Dispose removes both
 * handlers.
 */
using System;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.CId;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.EmailAlerts;
using Mobile.Domain.Promises;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	[Export(typeof(IEmailStatementSettingViewModel))]
	public class EmailStatementSettingViewModel : ViewModel, IEmailStatementSettingViewModel
	{
		private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
		private readonly IEmailStatementAlertService _emailStatementAlertService;
		private readonly IThreadSafeField<bool> _isEmailNotificationsEnabled;
		private readonly ICalculatedField<bool> _isEnabledField;
		private readonly ISendStatementByEmailValueSource _sendStatementByEmailValueSource;
		private readonly ICalculatedField<string> _subtitle;

		public EmailStatementSettingViewModel(
			IEmailStatementAlertService emailStatementAlertService,
			ISendStatementByEmailValueSource sendStatementByEmailValueSource,
			IIsEmailConfirmedValueSource isEmailConfirmedValueSource,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
		{
			_emailStatementAlertService = emailStatementAlertService;
			_sendStatementByEmailValueSource = sendStatementByEmailValueSource;
			_currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();

			// The field is seeded with the source's current value, so the constructor's later sync
			// sets that same value again.
			_isEmailNotificationsEnabled = ThreadSafeFields.CreateMutable(this, _sendStatementByEmailValueSource.Value, OnIsEmailNotificationEnabledChanged);
			_subtitle = CalculatedFields.CreateCalculatedField(this, "Subtitle", CalculateSubtitle);

			// A null shared value counts as not shared. For example, a confirmed email with a null
			// shared value is enabled, while an unconfirmed email is disabled whatever the sharing
			// state.
			_isEnabledField = CalculatedFields.CreateCalculatedField(this, "IsEnabled", () => isEmailConfirmedValueSource.Value && _currentAccountIsSharedWithMeValueSource.Value != true);

			_sendStatementByEmailValueSource.Invalidated += UpdateIsSelectedAndRefreshSubtitle;
			_currentAccountIsSharedWithMeValueSource.Invalidated += OnAccountIsSharedWithMeChanged;

			// This call also computes the first subtitle.
			UpdateIsSelectedAndRefreshSubtitle();
		}

		public string Subtitle => _subtitle.Value;

		public bool IsEmailNotificationsEnabled
		{
			get => _isEmailNotificationsEnabled.Get();
			set => _isEmailNotificationsEnabled.Set(value);
		}

		public string Title => MobileStrings.EmailAlerts_EmailStatements;

		public bool IsEnabled => _isEnabledField.Value;

		private void OnAccountIsSharedWithMeChanged()
		{
			_isEnabledField.Refresh();
		}

		/// <summary>
		/// The subtitle reads the toggle at refresh time, and only
		/// UpdateIsSelectedAndRefreshSubtitle refreshes it.
		/// </summary>
		private string CalculateSubtitle()
		{
			if (!IsEmailNotificationsEnabled)
			{
				return MobileStrings.EmailOff;
			}

			return MobileStrings.EmailOn;
		}

		private void OnIsEmailNotificationEnabledChanged(bool latestValue)
		{
			// On failure the toggle is reloaded from the value source, which undoes the user's
			// change and refreshes the subtitle; a success does nothing further here.
			_emailStatementAlertService.ModifyEmailStatementAlert(latestValue)
				.OnFailure(_ => UpdateIsSelectedAndRefreshSubtitle());
		}

		private void UpdateIsSelectedAndRefreshSubtitle()
		{
			// Setting the toggle can reach OnIsEmailNotificationEnabledChanged, which then sends
			// the source's own value to the service.
			IsEmailNotificationsEnabled = _sendStatementByEmailValueSource.Value;
			_subtitle.Refresh();
		}

		public override void Dispose()
		{
			// Both handlers are removed before the owned sharing source and the field are
			// disposed.
			_currentAccountIsSharedWithMeValueSource.Invalidated -= OnAccountIsSharedWithMeChanged;
			_sendStatementByEmailValueSource.Invalidated -= UpdateIsSelectedAndRefreshSubtitle;

			_isEmailNotificationsEnabled.Dispose();
			_currentAccountIsSharedWithMeValueSource.Dispose();

			base.Dispose();
		}
	}
}
