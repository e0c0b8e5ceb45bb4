using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// The transformations of one panel as they are on the UI thread: prices through the panel's
/// YTransformation, times through the chart's DateTimeTransformation and its calculator. The
/// current transformations are read on every call, so it follows zoom and scroll.
/// </summary>
public sealed class UIThreadTransformationsProvider : IUIThreadTransformationsProvider
{
    private readonly IPanelContext _panelContext;

    public UIThreadTransformationsProvider(IPanelContext panelContext)
    {
        _panelContext = panelContext;
    }

    public IPanelContext PanelContext => _panelContext;

    private IChartContext ChartContext => _panelContext.ChartContext;

    /// <summary>
    /// A part of the point that is not placed yet gives NaN on its axis.
    /// </summary>
    public PixelCoordinates GetPixelCoordinates(IPoint point)
    {
        double x = point.DateTime is { } dateTime ? GetPixelByDateTime(dateTime) : double.NaN;
        double y = point.Price is { } price ? GetPixelByPrice(price) : double.NaN;
        return new PixelCoordinates(x, y);
    }

    public PixelCoordinates GetPixelCoordinates(double price, DateTime dateTime) =>
        new(GetPixelByDateTime(dateTime), GetPixelByPrice(price));

    public IPoint GetPoint(PixelCoordinates pixelCoordinates)
    {
        DateTime dateTime = ChartContext.DateTimeTransformationCalculator.GetDateTimeByPixel(ChartContext.DateTimeTransformation, pixelCoordinates.X);
        return new Point(GetPriceByPixel(pixelCoordinates.Y), dateTime);
    }

    public double GetPixelByPrice(double price) => _panelContext.YTransformation.GetPixelByPrice(price);

    public double GetPriceByPixel(double pixel) => _panelContext.YTransformation.GetPriceByPixel(pixel);

    /// <summary>
    /// Inverse of the YTransformation's pixel-to-price distance: one pixel spans PixelPrice.
    /// </summary>
    public double GetPixelDistanceFromPriceDistance(double priceDistance) =>
        priceDistance / _panelContext.YTransformation.PixelPrice;

    private double GetPixelByDateTime(DateTime dateTime) =>
        ChartContext.DateTimeTransformationCalculator.GetPixelByDateTime(ChartContext.DateTimeTransformation, dateTime);
}
