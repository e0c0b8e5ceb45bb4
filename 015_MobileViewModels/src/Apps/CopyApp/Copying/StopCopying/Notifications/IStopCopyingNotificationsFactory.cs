/*
 * Creates the popup notifications of the stop copying screen: the result of a stop request and the
 * tooltips of its equity, fee and equity stop loss fields.
 */
using Core.Container;
using Mobile.Domain.PopupNotifications;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying.Notifications;

public interface IStopCopyingNotificationsFactory
{
	/// <summary>
	/// The flag selects the success or failure text; the stop copying screen passes the service's
	/// result and the strategy provider's name.
	/// </summary>
	IPopupNotification CreateResultNotification(bool isCopyingStoppedSuccessfully, string strategyProviderName);
	IPopupNotification CreateEquityTooltipNotification();
	IPopupNotification CreatePerformanceFeeTooltipNotification();
	IPopupNotification CreateManagementFeeTooltipNotification();
	IPopupNotification CreateDeactivateEquityStopLossTooltipNotification();
}
