/*
 * Immutable record carrying a beam drawing's id and its new lock, angle, extension, colour,
 * opacity, dash, width and magnet settings.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;

public sealed record UpdateUIThreadBeamSettingsMessage(
    string DrawingId,
    bool IsLocked,
    bool ShowAngle,
    bool ExtendToInfinity,
    Argb Argb,
    int Opacity,
    int LineDash,
    int LineWidth,
    MagnetType MagnetType)
    : IUpdateUIThreadDrawingSettingsMessage;
