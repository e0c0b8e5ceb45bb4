/*
 * A horizontal line drawing whose price lives in the single point of its JSON model, stored as a
 * decimal and exposed as a double.
 */
using System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;
using Core.Tools.Extensions;

namespace Mobile.Domain.Drawings.HorizontalLine;

public class HorizontalLine : MainThreadDrawingWithLinesBase<HorizontalLineDrawingJson,
    CommonLineDrawingParametersJson>, IHorizontalLine
{
    public HorizontalLine(HorizontalLineDrawingJson drawingJson, string? originalDrawingId)
        : base(drawingJson, originalDrawingId)
    {
    }

    public double? Price {
        get => DrawingJson.Point.NotNull().Price.ToNullableDouble();
        set {
            // The comparison is made after converting to decimal, so PriceChanged is raised only
            // when the stored value would really change.
            var newPrice = value.ToNullableDecimal();
            if (DrawingJson.Point.NotNull().Price == newPrice)
            {
                return;
            }

            DrawingJson.Point.NotNull().Price = newPrice;
            PriceChanged.Raise();
        }
    }

    public event Action? PriceChanged;
}
