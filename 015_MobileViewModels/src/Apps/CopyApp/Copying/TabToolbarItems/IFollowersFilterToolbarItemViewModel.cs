using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// The filter button of the copying tab's toolbar.
/// </summary>
public interface IFollowersFilterToolbarItemViewModel : IToolbarItemViewModel
{
}
