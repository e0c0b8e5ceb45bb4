/*
 * Shows an information popup that tells the user, in the user's own time, when the daily account
 * status alert is sent.
 */
using System;
using Core.Container;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Time;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Settings.Alerts
{
	[Export(typeof(IDailyAccountStatusAlertNotificationService))]
	public class DailyAccountStatusAlertNotificationService : IDailyAccountStatusAlertNotificationService
	{
		/// <summary>
		/// Time of day, added to the current UTC date, that the message refers to.
		/// </summary>
		public static readonly TimeSpan DailyNotificationTime = new TimeSpan(9, 0, 0);

		private readonly ILocalTimeService _localTimeService;
		private readonly IPopupNotificationService _popupNotificationService;
		private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;
		private readonly IUserTimeOffsetService _userTimeOffsetService;

		public DailyAccountStatusAlertNotificationService(
			IPopupNotificationService popupNotificationService,
			ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
			IUserTimeOffsetService userTimeOffsetService,
			ILocalTimeService localTimeService)
		{
			_popupNotificationService = popupNotificationService;
			_singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
			_userTimeOffsetService = userTimeOffsetService;
			_localTimeService = localTimeService;
		}

		public void Show()
		{
			// Date drops the time of day, so the result is the same whenever Show is called during
			// the same day.
			var localUtcDateTime = _localTimeService.LocalUtcNow.Date;
			// Today's date at 09:00 is converted to user time. For example, if that service
			// applies a +3 hour offset, the text shows 12:00, formatted as 24-hour HH:mm.
			var userDateTime = _userTimeOffsetService.UtcToUserTime(localUtcDateTime + DailyNotificationTime);
			var notification = _singleStatePopupNotificationFactory.CreateInformation(
				MobileStrings.DailyEquityTitle,
				string.Format(MobileStrings.DailyEquityText, userDateTime.ToString("HH:mm")));
			_popupNotificationService.ShowNotification(notification);
		}
	}
}
