/*
 * Info-state popup that shows a plant status's notification title as its caption and the status
 * description as its body, computing both from the stored status each time they are read.
 */
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.PopupNotifications;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses
{
    [Export(InstanceKind.SingleUsageInstance, typeof(IPlantStatusTooltipNotification))]
    public class PlantStatusTooltipNotification : SingleStatePopupNotificationBase, IPlantStatusTooltipNotification
    {
        /// <summary>
        /// Fixed at construction; BrokerViewModel creates one for each fetched status.
        /// </summary>
        private readonly PlantStatus _plantStatus;

        public PlantStatusTooltipNotification(
            PlantStatus plantStatus,
            IPopupNotificationService popupNotificationService) : base(popupNotificationService, PopupNotificationState.Info)
        {
            _plantStatus = plantStatus;
        }

        public override string Caption => _plantStatus.ToPlantStatusNotificationTitle();
        public override string Description => _plantStatus.ToPlantStatusDescription();
    }
}
