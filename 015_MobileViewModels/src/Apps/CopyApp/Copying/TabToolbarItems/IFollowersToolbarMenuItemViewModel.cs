using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// The overflow menu of the copying tab's toolbar.
/// </summary>
public interface IFollowersToolbarMenuItemViewModel : IToolbarMenuViewModel
{
}
