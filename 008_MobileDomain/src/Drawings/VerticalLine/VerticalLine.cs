using System;
using Mobile.Domain.Chart.JsonObjects;
using Core.Tools.Extensions;

namespace Mobile.Domain.Drawings.VerticalLine;

/// <summary>
/// Saved vertical line; its time is read from and written straight into the drawing's JSON point.
/// </summary>
public class VerticalLine : MainThreadDrawingWithLinesBase<VerticalLineDrawingJson,
    CommonLineDrawingParametersJson>, IVerticalLine
{
    public VerticalLine(VerticalLineDrawingJson drawingJson, string? originalDrawingId)
        : base(drawingJson, originalDrawingId)
    {
    }

    public DateTime? DateTime
    {
        get => DrawingJson.Point.NotNull().Date;
        set => DrawingJson.Point.NotNull().Date = value;
    }
}
