namespace Mobile.ViewModels.Chart;

/// <summary>
/// Maps prices to vertical pixels of a panel: PriceOnTop is the price at pixel 0 and PixelPrice the
/// price one pixel spans; prices fall as pixels grow downwards.
/// </summary>
public interface IYTransformation
{
    double PriceOnTop { get; }

    double PixelPrice { get; }

    double GetPixelByPrice(double price);

    double GetPriceByPixel(double pixel);

    double GetPriceDistanceFromPixelDistance(double pixelDistance);
}
