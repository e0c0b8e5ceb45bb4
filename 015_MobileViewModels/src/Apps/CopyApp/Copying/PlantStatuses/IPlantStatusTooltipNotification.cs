using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.PopupNotifications;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses
{
    public interface IPlantStatusTooltipNotification
    {
        string Caption { get; }
        string Description { get; }
    }
}
