namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

/// <summary>
/// The colour a Trading Central level line is drawn with.
/// </summary>
public enum TradingCentralLevelColor
{
    Pivot,
    PositiveAccent,
    NegativeAccent
}
