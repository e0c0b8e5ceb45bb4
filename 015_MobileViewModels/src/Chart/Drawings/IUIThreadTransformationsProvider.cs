using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Converts between chart values (price, time) and pixels of the panel a drawing lives on, using
/// the panel's transformations as they are on the UI thread.
/// </summary>
public interface IUIThreadTransformationsProvider
{
    /// <summary>
    /// The panel whose transformations these are.
    /// </summary>
    IPanelContext PanelContext { get; }

    PixelCoordinates GetPixelCoordinates(IPoint point);

    PixelCoordinates GetPixelCoordinates(double price, DateTime dateTime);

    IPoint GetPoint(PixelCoordinates pixelCoordinates);

    double GetPixelByPrice(double price);

    double GetPriceByPixel(double pixel);

    /// <summary>
    /// The height in pixels of a price distance on the current scale.
    /// </summary>
    double GetPixelDistanceFromPriceDistance(double priceDistance);
}
