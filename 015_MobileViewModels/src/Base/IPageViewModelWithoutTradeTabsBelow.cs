namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen under which the trade tabs are not shown.
/// </summary>
public interface IPageViewModelWithoutTradeTabsBelow : INavigatableViewModel
{
}
