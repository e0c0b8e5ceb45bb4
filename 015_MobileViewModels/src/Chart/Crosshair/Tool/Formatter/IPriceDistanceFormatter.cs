namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

/// <summary>
/// Formats the price distance between the two crosshairs.
/// </summary>
public interface IPriceDistanceFormatter
{
    string Format(double priceDistance);
}
