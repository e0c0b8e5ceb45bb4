using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders;

/// <summary>
/// The copy app's "become a strategy provider" page (the balance line hides on it).
/// </summary>
public interface IBecomeStrategyProviderPageViewModel : INavigatableViewModel
{
}
