using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.PopupNotifications;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses
{
    /// <summary>
    /// The tooltip that explains a plant status; its caption and description are the popup's.
    /// </summary>
    public interface IPlantStatusTooltipNotification : ISingleStatePopupNotification
    {
    }
}
