/*
 * Backs one alert row that can be sent by email and by push, and keeps its two toggles in step
 * with the alert. The email toggle loads from the send-email value source and the push toggle from
 * the alert's SendPush flag. Setting either to a value that differs from the alert starts a
 * singular async operation, which sends both flags to the repository, runs the OnUpdatedFromUI
 * hook and reloads the flags. Shared-account state, the logged-in profile and the build
 * configuration decide whether the row and the email toggle can be edited, and culture changes
 * refresh the title. Dispose removes every handler the constructor registers.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.EmailAlerts;
using Mobile.Domain.Localization;
using Mobile.Domain.Promises;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	public class EmailAlertViewModel : ViewModel, IPushAndEmailAlertViewModel, ICurrentCultureChangedListener
	{
		private readonly ICIdEmailAlert _alert;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICIdEmailAlertRepository _cIdEmailAlertRepository;
		private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
		private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
		private readonly ICurrentCultureService _currentCultureService;
		private readonly IThreadSafeField<bool> _isEmailNotificationsEnabled;
		private readonly ICalculatedField<bool> _isEmailNotificationsEnabledChangeable;
		private readonly ICalculatedField<bool> _isEnabledField;
		private readonly IThreadSafeField<bool> _isPushNotificationsEnabled;
		private readonly ISendEmailValueSource _sendEmailValueSource;
		protected readonly ISingularAsyncOperation SendNotificationsSettingsOperation;
		protected readonly ICalculatedField<string> TitleField;

		public EmailAlertViewModel(
			ICurrentCultureService currentCultureService,
			ICIdEmailAlert alert,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICIdEmailAlertRepository cIdEmailAlertRepository,
			ICIdLoggedInUserService cIdLoggedInUserService,
			ISendEmailValueSourceFactory sendEmailValueSourceFactory,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
			IBuildConfiguration buildConfiguration,
			Func<string> titleGetter)
		{
			_currentCultureService = currentCultureService;
			_alert = alert;
			_cIdEmailAlertRepository = cIdEmailAlertRepository;
			_cIdLoggedInUserService = cIdLoggedInUserService;
			_buildConfiguration = buildConfiguration;
			// The title comes from the supplied getter, so each Refresh after a culture change
			// reads the string again.
			TitleField = CalculatedFields.CreateCalculatedField(this, "Title", titleGetter);
			_currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();

			// A null shared-with-me value counts as not shared, so the row stays enabled unless
			// the source reports true.
			_isEnabledField = CalculatedFields.CreateCalculatedField(this, "IsEnabled", () => _currentAccountIsSharedWithMeValueSource.Value != true);
			_currentAccountIsSharedWithMeValueSource.Invalidated += OnCurrentAccountIsSharedWithMeChanged;

			_currentCultureService.CurrentCultureChangedEvent.AddListener(this);

			// No starting value is given here. UpdateEmailAndPushFlags at the end of the
			// constructor loads the real values.
			_isEmailNotificationsEnabled = ThreadSafeFields.CreateMutable<bool>(this, OnSetIsEmailNotificationsEnabled);
			_isPushNotificationsEnabled = ThreadSafeFields.CreateMutable<bool>(this, OnSetIsPushNotificationsEnabled);
			_isEmailNotificationsEnabledChangeable = CalculatedFields.CreateCalculatedField(this, "IsEmailNotificationsEnabledChangeable", CheckIfEmailNotificationEnabledIsChangeable);

			// This must exist before UpdateEmailAndPushFlags runs below, because setting the flags
			// can reach the change callbacks that start it.
			SendNotificationsSettingsOperation = singularAsyncOperationFactory.Create("SendNotificationsSettingsOperation", SendNotificationsSettingsAsync);

			_sendEmailValueSource = sendEmailValueSourceFactory.Create(_alert);
			_sendEmailValueSource.Invalidated += OnSendEmailValueSourceInvalidated;
			_alert.Updated += OnAlertUpdated;
			_cIdLoggedInUserService.ProfileUpdated += CIdLoggedInUserServiceOnProfileUpdated;

			// The first load compares against the alert, so it starts a send only when the
			// send-email value source disagrees with the alert's SendEmail.
			UpdateEmailAndPushFlags();
		}

		public string Title => TitleField.Value;

		public bool IsEmailNotificationsEnabled
		{
			get => _isEmailNotificationsEnabled.Get();
			set => _isEmailNotificationsEnabled.Set(value);
		}

		public bool IsEmailNotificationsEnabledChangeable => _isEmailNotificationsEnabledChangeable.Value;

		void ICurrentCultureChangedListener.OnCurrentCultureChanged()
		{
			TitleField.Refresh();
		}

		public bool IsPushNotificationsEnabled
		{
			get => _isPushNotificationsEnabled.Get();
			set => _isPushNotificationsEnabled.Set(value);
		}

		public bool IsEnabled => _isEnabledField.Value;

		/// <summary>
		/// The OAuth build flag wins outright; otherwise the email must be confirmed and the
		/// account not shared. For example, a confirmed email with a null shared value gives true,
		/// and no logged-in user gives false.
		/// </summary>
		private bool CheckIfEmailNotificationEnabledIsChangeable()
		{
			if (_buildConfiguration.IsBrokerOAuthEnabled)
			{
				return true;
			}

			if (_cIdLoggedInUserService.LoggedInUser?.IsEmailConfirmed == true)
			{
				return _currentAccountIsSharedWithMeValueSource.Value != true;
			}

			return false;
		}

		/// <summary>
		/// Both fields read the shared-with-me value, so both must be refreshed when it changes.
		/// </summary>
		private void OnCurrentAccountIsSharedWithMeChanged()
		{
			_isEnabledField.Refresh();
			_isEmailNotificationsEnabledChangeable.Refresh();
		}

		private void OnSendEmailValueSourceInvalidated()
		{
			UpdateEmailAndPushFlags();
		}

		/// <summary>
		/// Email confirmation, taken from the profile, feeds only the changeable field, so only
		/// that field is refreshed.
		/// </summary>
		private void CIdLoggedInUserServiceOnProfileUpdated()
		{
			_isEmailNotificationsEnabledChangeable.Refresh();
		}

		/// <summary>
		/// The check compares against the alert, not the old toggle value, so loading values that
		/// already match the alert sends nothing. For example, if SendEmail is false and the user
		/// sets true, the operation starts.
		/// </summary>
		private void OnSetIsEmailNotificationsEnabled(bool latestValue)
		{
			if (latestValue != _alert.SendEmail)
			{
				SendNotificationsSettingsOperation.Start();
			}
		}

		private void OnSetIsPushNotificationsEnabled(bool latestValue)
		{
			if (latestValue != _alert.SendPush)
			{
				SendNotificationsSettingsOperation.Start();
			}
		}

		/// <summary>
		/// This is the overridable refresh point. It runs whenever the alert raises Updated and
		/// after each completed send.
		/// </summary>
		protected virtual void UpdateSettings()
		{
			UpdateEmailAndPushFlags();
		}

		protected void OnAlertUpdated()
		{
			UpdateSettings();
		}

		private void UpdateEmailAndPushFlags()
		{
			// Each set can reach its change callback, which compares the value with the alert and
			// may start a send.
			IsEmailNotificationsEnabled = _sendEmailValueSource.Value;
			IsPushNotificationsEnabled = _alert.SendPush;
		}

		protected virtual async Task SendNotificationsSettingsInternalAsync(IPublicCancellationToken cancellationToken)
		{
			// Both current flags go in one call, so changing one toggle also resends the other
			// toggle's current value.
			await _cIdEmailAlertRepository.UpdateAsync(_alert, IsEmailNotificationsEnabled, IsPushNotificationsEnabled, cancellationToken);
		}

		/// <summary>
		/// These steps run only if the update does not throw. The subclass hook runs first, then a
		/// reload from the alert so the toggles show its state after the update.
		/// </summary>
		private async Task SendNotificationsSettingsAsync(IPublicCancellationToken cancellationToken)
		{
			await SendNotificationsSettingsInternalAsync(cancellationToken);
			OnUpdatedFromUI();
			OnAlertUpdated();
		}

		protected virtual void OnUpdatedFromUI()
		{
		}

		/// <summary>
		/// Handlers are removed before the sources and the operation are disposed, so none of them
		/// can call back into a disposed row.
		/// </summary>
		public override void Dispose()
		{
			_currentAccountIsSharedWithMeValueSource.Invalidated -= OnCurrentAccountIsSharedWithMeChanged;
			_cIdLoggedInUserService.ProfileUpdated -= CIdLoggedInUserServiceOnProfileUpdated;
			_alert.Updated -= OnAlertUpdated;
			_sendEmailValueSource.Invalidated -= OnSendEmailValueSourceInvalidated;
			_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
			_currentAccountIsSharedWithMeValueSource.Dispose();
			SendNotificationsSettingsOperation.Dispose();
			_sendEmailValueSource.Dispose();
			_isEmailNotificationsEnabled.Dispose();
			_isPushNotificationsEnabled.Dispose();

			base.Dispose();
		}
	}
}
