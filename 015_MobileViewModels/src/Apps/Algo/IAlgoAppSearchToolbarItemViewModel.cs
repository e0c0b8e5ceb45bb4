using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.Algo
{
    /// <summary>
    /// The search button of the algo app's toolbar.
    /// </summary>
    public interface IAlgoAppSearchToolbarItemViewModel : IToolbarItemViewModel
    {
    }
}
