/*
 * E-mail and push alert view model for one margin-call level. Besides what the base does with the
 * alert, it listens to the level's notification and refreshes the base class's TitleField on each
 * Updated event. Dispose detaches that handler before disposing the base.
 */
using System;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.EmailAlerts;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The e-mail and push switches of one margin-call level. The title names the level, so it is
	/// re-read when the level's notification changes.
	/// </summary>
	public class MarginCallEmailAlertViewModel : EmailAlertViewModel, IMarginCallEmailAlertViewModel
	{
		/// <summary>
		/// Kept only so the Updated handler can be removed in Dispose.
		/// </summary>
		private readonly CIdMarginCall _notification;

		public MarginCallEmailAlertViewModel(
			ICurrentCultureService currentCultureService,
			CIdMarginCall notification,
			ICIdEmailAlert alert,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICIdEmailAlertRepository cIdEmailAlertRepository,
			ICIdLoggedInUserService cIdLoggedInUserService,
			ISendEmailValueSourceFactory sendEmailValueSourceFactory,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
			IBuildConfiguration buildConfiguration,
			Func<string> titleGetter)
			: base(currentCultureService, alert, singularAsyncOperationFactory, cIdEmailAlertRepository, cIdLoggedInUserService, sendEmailValueSourceFactory, currentAccountIsSharedWithMeValueSourceFactory, buildConfiguration, titleGetter)
		{
			_notification = notification;
			_notification.Updated += OnNotificationUpdated;
		}

		private void OnNotificationUpdated()
		{
			// No check on what changed, so every update of the notification refreshes the title.
			TitleField.Refresh();
		}

		public override void Dispose()
		{
			_notification.Updated -= OnNotificationUpdated;

			base.Dispose();
		}
	}
}
