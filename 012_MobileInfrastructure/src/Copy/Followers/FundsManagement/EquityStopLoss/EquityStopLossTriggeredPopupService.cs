using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement.EquityStopLoss
{
    /// <summary>
    /// Shows the equity stop loss triggered popup when the server reports that a follower's equity fell to its equity stop
    /// loss (the server stops that follower). The event names the follower's account by plant and login.
    /// </summary>
    [Export(InstanceKind.Singleton)]
    public class EquityStopLossTriggeredPopupService : IDisposable
    {
        private readonly IDisposable _equityStopLossEventSubscription;
        private readonly IFollowerRepository _followerRepository;
        private readonly IPopupNotificationService _popupNotificationService;

        public EquityStopLossTriggeredPopupService(ICIdCommunicator cIdCommunicator, IFollowerRepository followerRepository,
            IPopupNotificationService popupNotificationService)
        {
            _followerRepository = followerRepository;
            _popupNotificationService = popupNotificationService;
            _equityStopLossEventSubscription = cIdCommunicator.RegisterCallback<ProtoJMMirroringEquitySLEvent>(OnEquityStopLossEventReceived);
        }

        private void OnEquityStopLossEventReceived(ProtoJMMirroringEquitySLEvent equityStopLossEvent, string cmdId)
        {
            var follower = _followerRepository.Followers.FirstOrDefault(f =>
                f.PlantId == equityStopLossEvent.PlantId && f.TraderLogin == equityStopLossEvent.TraderLogin);
            if (follower != null)
                new EquityStopLossTriggeredNotification(follower, _popupNotificationService).Show();
        }

        public void Dispose()
        {
            _equityStopLossEventSubscription.Dispose();
        }
    }
}
