namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen that is navigated to with a parameter of type TParameter.
/// </summary>
public interface INavigatableViewModelWithParameter<TParameter> : INavigatableViewModel
{
}
