using Mobile.ViewModels.Chart.Settings.Period;

namespace Mobile.Droid.miriNex.Views.Chart.Settings.Period
{
    /// <summary>
    /// The period selector page: its five tabs (Standard, Tick, Renko, Range, Heikin-Ashi); all tab behaviour comes
    /// from the base class.
    /// </summary>
    public class PeriodSelectorTabbedView : BaseFullScreenTabbedFragment<IPeriodSelectorTabbedViewModel>
    {
    }
}
