using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// The page where the user picks the chart's period (time frame, ticks, renko, range or
/// Heikin-Ashi), one tab per kind. It is initialised with TabbedViewModelInitParameters of
/// PeriodSelectorTabKind.
/// </summary>
public interface IPeriodSelectorTabbedViewModel : ITabbedPageViewModel, IInitializableViewModel
{
}
