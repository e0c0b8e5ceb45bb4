namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen shown without a back button: it is the root of its back stack.
/// </summary>
public interface IPageViewModelWithoutBackStack : INavigatableViewModel
{
}
