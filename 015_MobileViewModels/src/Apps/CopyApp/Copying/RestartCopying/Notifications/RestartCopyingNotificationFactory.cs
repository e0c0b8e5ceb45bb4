/*
 * Builds the popup notifications shown after an attempt to restart copying a strategy. It derives
 * from the add funds results factory, passing it the popup factory, and keeps its own reference to
 * that same popup factory for the two restart-specific popups. One popup is an error stating that
 * funds were added but copying did not start, and the other is an information popup naming the
 * strategy provider.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds.Notifications;
using Mobile.ViewModels.Extensions;

// ReSharper disable LocalizableElement

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying.Notifications
{
    [Export(InstanceKind.Singleton, typeof(IRestartCopyingNotificationFactory))]
    public sealed class RestartCopyingNotificationFactory
        : AddFundsResultsNotificationFactory, IRestartCopyingNotificationFactory
    {
        #region Fields

        private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

        #endregion

        #region Construction

        public RestartCopyingNotificationFactory(
            ISingleStatePopupNotificationFactory popupNotificationFactory)
            : base(popupNotificationFactory)
        {
            _popupNotificationFactory = popupNotificationFactory;
        }

        #endregion

        #region Implementation

        public IPopupNotification CreateCannotRestartCopyingNotification()
        {
            // An error popup that uses the generic Info string as its title.
            return _popupNotificationFactory.CreateError(
                MobileStrings.Info,
                MobileStrings.RestartCopyingRequestedFundsWereAddedButCopyingOfStrategyFailedToStart);
        }

        public IPopupNotification CreateCopyingRestartedNotification(IFollower follower)
        {
            // The provider name is placed into the localized success message, so the popup says
            // whose strategy is now being copied.
            var strategyProviderName = follower.GetStrategyProviderName();
            var message = string.Format(
                MobileStrings.Copy_YouHaveSuccessfullyStartedCopying_0_Strategy,
                strategyProviderName);

            return _popupNotificationFactory.CreateInformation(MobileStrings.Copy_CopyingStarted, message);
        }

        #endregion
    }
}
