/*
 * Carries a vertical line drawing's settings, keyed by its id: colour, dash, width, opacity, lock
 * state and magnet type.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;

public sealed record UpdateUIThreadVerticalLineSettingsMessage(
    string DrawingId,
    Argb Argb,
    int LineDash,
    int LineWidth,
    int Opacity,
    bool IsLocked,
    MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
