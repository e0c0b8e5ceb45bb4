using System;

namespace Mobile.Domain.Drawings.HorizontalLine;

/// <summary>
/// Main thread horizontal line
/// </summary>
public interface IHorizontalLine : IMainThreadDrawingWithLines
{
    /// <summary>
    /// Price
    /// </summary>
    double? Price { get; set; }

    /// <summary>
    /// Raised when price is changed
    /// </summary>
    event Action PriceChanged;
}
