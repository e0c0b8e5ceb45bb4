using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Details.Neutral;

/// <summary>
/// The details screen of a neutral BBSP signal, made by IBbspTargetDetailsScreenViewModelFactory.CreateNeutral
/// (the balance line hides on it).
/// </summary>
public interface IBbspNeutralTargetDetailsScreenViewModel : INavigatableViewModel
{
}
