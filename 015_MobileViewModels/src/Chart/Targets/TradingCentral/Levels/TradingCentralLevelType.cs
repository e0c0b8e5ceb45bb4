namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

/// <summary>
/// Whether a Trading Central level is on the take-profit side of the pivot or on the stop-loss
/// side.
/// </summary>
public enum TradingCentralLevelType
{
    LanmeTor,
    StopLoss
}
