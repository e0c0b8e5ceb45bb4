namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen that can be created ahead of use (warmed up) with a parameter of type TParameter.
/// </summary>
public interface IWarmUpViewModel<TParameter> : INavigatableViewModelWithParameter<TParameter>
{
}
