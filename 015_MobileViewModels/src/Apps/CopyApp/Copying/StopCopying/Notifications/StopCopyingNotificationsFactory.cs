/*
 * Builds the popup notifications used around stopping a copy: a result popup whose kind follows
 * the stop outcome, and fixed information popups for equity, performance fee, management fee and
 * equity stop loss removal. All of them go through the single-state popup factory with localized
 * titles and messages. The result popups insert the strategy provider name into a localized
 * template.
 */
using Core.Container;
using Mobile.Domain.PopupNotifications;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying.Notifications;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

[Export(InstanceKind.Global, typeof(IStopCopyingNotificationsFactory))]
public class StopCopyingNotificationsFactory : IStopCopyingNotificationsFactory
{
	private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

	public StopCopyingNotificationsFactory(ISingleStatePopupNotificationFactory popupNotificationFactory)
	{
		_popupNotificationFactory = popupNotificationFactory;
	}

	/// <summary>
	/// A failed stop gives an error popup and a successful one an information popup, each naming
	/// the strategy provider.
	/// </summary>
	public IPopupNotification CreateResultNotification(bool isCopyingStoppedSuccessfully, string strategyProviderName)
	{
		if (!isCopyingStoppedSuccessfully)
		{
			return CreateErrorResultNotification(strategyProviderName);
		}

		return CreateSuccessResultNotification(strategyProviderName);
	}


	/// <summary>
	/// The tooltip popups share the Info title and differ only in their message.
	/// </summary>
	public IPopupNotification CreateEquityTooltipNotification()
	{
		return _popupNotificationFactory.CreateInformation(LocalizedStrings.Info, LocalizedStrings.Copy_EquityInfoButton);
	}

	public IPopupNotification CreatePerformanceFeeTooltipNotification()
	{
		return _popupNotificationFactory.CreateInformation(LocalizedStrings.Info, LocalizedStrings.Copy_PerformanceFeeInfoButton);
	}

	public IPopupNotification CreateManagementFeeTooltipNotification()
	{
		return _popupNotificationFactory.CreateInformation(LocalizedStrings.Info, LocalizedStrings.Copy_ManagementFeeInfoButton);
	}

	public IPopupNotification CreateDeactivateEquityStopLossTooltipNotification()
	{
		return _popupNotificationFactory.CreateInformation(LocalizedStrings.Info, LocalizedStrings.WhenYouStopFollowingAStrategyYourEquityStopLossWillBeRemoved);
	}

	private IPopupNotification CreateErrorResultNotification(string strategyProviderName)
	{
		var title = LocalizedStrings.Copy_CannotStopCopyingTitle;
		// The provider name fills the template's first placeholder; the success popup builds its
		// message the same way.
		var message = string.Format(LocalizedStrings.Copy_CannotStopCopying_0_Template, strategyProviderName);

		return _popupNotificationFactory.CreateError(title, message);
	}

	private IPopupNotification CreateSuccessResultNotification(string strategyProviderName)
	{
		var title = LocalizedStrings.Copy_CopyingStoppedTitle;
		var message = string.Format(LocalizedStrings.Copy_CopyingStopped_0_Template, strategyProviderName);

		return _popupNotificationFactory.CreateInformation(title, message);
	}
}
