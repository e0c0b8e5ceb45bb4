namespace Mobile.ViewModels.Chart.Services;

/// <summary>
/// The width the price axis needs to show prices like the given bid and ask at the given
/// precision.
/// </summary>
public interface IChartYAxisWidthCalculationService
{
    int CalculateWidth(decimal? bidPrice, decimal? askPrice, int scalePrecision);
}
