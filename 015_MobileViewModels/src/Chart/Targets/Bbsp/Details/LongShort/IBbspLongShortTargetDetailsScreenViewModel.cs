using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Details.LongShort;

/// <summary>
/// The details screen of a long or short BBSP signal, made by IBbspTargetDetailsScreenViewModelFactory.CreateLongShort
/// (the balance line hides on it).
/// </summary>
public interface IBbspLongShortTargetDetailsScreenViewModel : INavigatableViewModel
{
}
