using System.Collections.Generic;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// One tab of the period selector: the chart frame periods of one kind, one row each.
/// </summary>
public interface IPeriodSelectorTabViewModel : ITabViewModel
{
    IReadOnlyList<IPeriodSelectorItemViewModel> Items { get; }
}
