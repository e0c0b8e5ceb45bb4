using System;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;

/// <summary>
/// The search mode shared by the strategy list and its search toolbar button.
/// </summary>
public interface IStrategySearchModeService
{
    /// <summary>
    /// Whether the strategy list shows its search field.
    /// </summary>
    bool IsOn { get; set; }
    /// <summary>
    /// Raised when IsOn changes.
    /// </summary>
    event Action SearchToggled;
}
