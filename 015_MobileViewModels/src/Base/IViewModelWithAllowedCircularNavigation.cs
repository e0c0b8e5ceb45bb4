namespace Mobile.ViewModels.Base;

/// <summary>
/// Marks a screen type that may be pushed while an earlier instance of the same type is still in
/// the back stack; other types have their earlier instance removed first.
/// </summary>
public interface IViewModelWithAllowedCircularNavigation : INavigatableViewModel
{
}
