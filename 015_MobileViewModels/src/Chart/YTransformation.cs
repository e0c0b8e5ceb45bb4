namespace Mobile.ViewModels.Chart;

/// <summary>
/// Immutable; equal when both numbers are equal. Example: top 110.5 and 0.05 per pixel put 100 at
/// pixel 210.
/// </summary>
public sealed class YTransformation : IYTransformation, IEquatable<YTransformation>
{
    public YTransformation(double priceOnTop, double pixelPrice)
    {
        PriceOnTop = priceOnTop;
        PixelPrice = pixelPrice;
    }

    /// <summary>
    /// One price unit per pixel from 0 at the top; used while no price range is known.
    /// </summary>
    public static YTransformation Default() => new(0, 1);

    public double PriceOnTop { get; }

    public double PixelPrice { get; }

    public double GetPixelByPrice(double price) => (PriceOnTop - price) / PixelPrice;

    public double GetPriceByPixel(double pixel) => PriceOnTop - pixel * PixelPrice;

    public double GetPriceDistanceFromPixelDistance(double pixelDistance) => pixelDistance * PixelPrice;

    public bool Equals(YTransformation? other) =>
        other is not null && PriceOnTop.Equals(other.PriceOnTop) && PixelPrice.Equals(other.PixelPrice);

    public override bool Equals(object? obj) => obj is YTransformation other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(PriceOnTop, PixelPrice);

    public override string ToString() => $"PriceOnTop: {PriceOnTop}, PixelPrice: {PixelPrice}";
}
