/*
 * Immutable record carrying a Fibonacci arc's full style state for one drawing: levels, opacity,
 * colour, dash, width, lock state and magnet mode.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;

public sealed record UpdateUIThreadFibonacciArcSettingsMessage(
    string DrawingId,
    UIThreadDrawingLevel[] Levels,
    int OpacityPercent,
    Argb Argb,
    int LineDash,
    int LineWidth,
    bool IsLocked,
    MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage
{
    public string DrawingId { get; init; } = DrawingId;

    /// <summary>
    /// Compared and copied by reference: equality needs the same array instance, and a with-copy
    /// shares its elements.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; init; } = Levels;

    public int OpacityPercent { get; init; } = OpacityPercent;

    public Argb Argb { get; init; } = Argb;

    public int LineDash { get; init; } = LineDash;

    public int LineWidth { get; init; } = LineWidth;

    public bool IsLocked { get; init; } = IsLocked;

    public MagnetType MagnetType { get; init; } = MagnetType;
}
