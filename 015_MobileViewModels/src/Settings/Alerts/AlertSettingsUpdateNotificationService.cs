using Core.Container;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Promises;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// Tells the user when a change of an account alert (e-mail/push alert or margin call level) was not saved
	/// by the server. A saved change needs no message: the switch already shows it.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IEmailAlertNotificationService), typeof(IMarginCallNotificationService))]
	public class AlertSettingsUpdateNotificationService : IEmailAlertNotificationService, IMarginCallNotificationService
	{
		private readonly IPopupNotificationService _popupNotificationService;
		private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;

		public AlertSettingsUpdateNotificationService(
			IPopupNotificationService popupNotificationService,
			ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory)
		{
			_popupNotificationService = popupNotificationService;
			_singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
		}

		public void OnUpdateEmailAlert(IPromise<ServerResult> updatePromise) => ShowErrorOnFailure(updatePromise);

		public void OnUpdateMarginCall(IPromise<ServerResult> updatePromise) => ShowErrorOnFailure(updatePromise);

		private void ShowErrorOnFailure(IPromise<ServerResult> updatePromise)
		{
			updatePromise.OnFailure(_ => _popupNotificationService.ShowNotification(
				_singleStatePopupNotificationFactory.CreateError(
					MobileStrings.Error,
					MobileStrings.ErrorOccurredPleaseTryAgainLaterIfTheProblemPersistPleaseContactSupport)));
		}
	}
}
