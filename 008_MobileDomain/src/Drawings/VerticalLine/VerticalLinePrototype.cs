using System;
using Mobile.Domain.Drawings.Magnet;
using Core.Tools.System;

namespace Mobile.Domain.Drawings.VerticalLine;

/// <summary>
/// A vertical line being placed; its time is kept in a field until the drawing is saved.
/// </summary>
public sealed class VerticalLinePrototype : MainThreadDrawingWithLinesPrototypeBase, IVerticalLine
{
    public VerticalLinePrototype(string symbolName, string instanceId, MagnetType magnetType, Argb defaultArgb,
        int defaultLineWidth, int defaultLineDash, int defaultOpacity)
        : base(symbolName, instanceId, magnetType, defaultArgb, defaultLineWidth, defaultLineDash, defaultOpacity)
    {
    }

    public override DrawingType DrawingType => DrawingType.VerticalLine;

    public DateTime? DateTime { get; set; }
}
