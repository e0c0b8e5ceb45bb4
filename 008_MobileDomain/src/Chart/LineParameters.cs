using Core.Tools.System;

namespace Mobile.Domain.Chart;

/// <summary>
/// How a chart line is drawn: colour, width in device independent units, dash (0 is solid, any
/// other value the dash length in the same units) and opacity in percent.
/// </summary>
public sealed record LineParameters(Argb Argb, double WidthInDiu, int Dash, int OpacityPercent = 100)
{
    /// <summary>
    /// Dash length of a dotted line.
    /// </summary>
    public const int DotDashLength = 2;

    /// <summary>
    /// A solid, opaque black line one unit wide.
    /// </summary>
    public static LineParameters Default { get; } = new(new Argb(255, 0, 0, 0), 1, 0);

    public static LineParameters CreateDotDash(Argb argb, double widthInDiu)
    {
        return new LineParameters(argb, widthInDiu, DotDashLength);
    }
}
