using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Details;

/// <summary>
/// The details screen of a TradingCentral signal (the balance line hides on it).
/// </summary>
public interface ITradingCentralTargetDetailsViewModel : INavigatableViewModel
{
}
