/*
 * Immutable record carrying a horizontal line's style settings (color, dash, width, opacity), its
 * lock flag and its magnet type, keyed by drawing id.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;

public sealed record UpdateUIThreadHorizontalLineSettingsMessage(string DrawingId, Argb  Argb, int LineDash, int LineWidth, int Opacity, bool IsLocked,
	MagnetType                                                      MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
