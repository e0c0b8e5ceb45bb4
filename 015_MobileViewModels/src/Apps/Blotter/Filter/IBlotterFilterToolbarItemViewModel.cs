using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.Blotter.Filter
{
    /// <summary>
    /// The filter button of the blotter's toolbar.
    /// </summary>
    public interface IBlotterFilterToolbarItemViewModel : IToolbarItemViewModel
    {
    }
}
