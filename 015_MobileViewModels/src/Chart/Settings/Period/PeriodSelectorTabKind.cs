namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// A tab of the period selector: one per kind of chart frame period.
/// </summary>
public enum PeriodSelectorTabKind
{
    Standard,
    Tick,
    Renko,
    Range,
    HeikinAshi
}
