namespace Mobile.ViewModels.Chart.Crosshair.Magnetic;

/// <summary>
/// Finds the bar value a point snaps to.
/// </summary>
public interface IMagneticPriceStrategy
{
    /// <summary>
    /// The bar value nearest to the point, at the bar's open time; null when no bar lies under it.
    /// </summary>
    ChartPoint? GetClosestSnapPoint(ChartPoint chartPoint);
}
