namespace Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

/// <summary>
/// The kind of a level line of a BBSP signal on the chart: an entry level (limit or stop, by side)
/// or the forecast target.
/// </summary>
public enum BbspLevelType
{
    BuyLimit,
    SellLimit,
    BuyStop,
    SellStop,
    Forecast
}
