/*
 * Immutable message carrying a Fibonacci timezones drawing's display settings (levels, colour,
 * opacity, dash, width, lock and magnet mode), keyed by drawing id.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciTimezones;

/// <summary>
/// Record equality compares the Levels array by reference, so two messages with equal level
/// contents in different arrays are not equal.
/// </summary>
public sealed record UpdateUIThreadFibonacciTimezonesSettingsMessage(
    string DrawingId,
    UIThreadDrawingLevel[] Levels,
    int OpacityPercent,
    Argb Argb,
    int LineDash,
    int LineWidth,
    bool IsLocked,
    MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
