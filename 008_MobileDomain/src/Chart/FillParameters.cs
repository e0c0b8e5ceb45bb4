using Core.Tools.System;

namespace Mobile.Domain.Chart;

/// <summary>
/// How the inside of a chart shape is filled: colour and opacity in percent.
/// </summary>
public sealed record FillParameters(Argb Argb, int OpacityPercent)
{
    /// <summary>
    /// No fill: fully transparent.
    /// </summary>
    public static FillParameters Default { get; } = new(new Argb(0, 0, 0, 0), 0);
}
