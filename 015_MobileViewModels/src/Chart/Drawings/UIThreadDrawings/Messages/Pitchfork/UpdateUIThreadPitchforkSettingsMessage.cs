/*
 * Immutable record carrying a pitchfork drawing's settings: its pitchfork type, its level entries,
 * opacity percent, color, dash, width, lock flag and magnet type, keyed by drawing id.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Pitchfork;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;

/// <summary>
/// Levels is an array, so record equality compares it by reference, not by its elements.
/// </summary>
public sealed record UpdateUIThreadPitchforkSettingsMessage(string DrawingId, PitchforkType PitchforkType, UIThreadDrawingLevel[] Levels, int OpacityPercent,
	Argb                                                                     Argb, int                      LineDash,
	int                                                                      LineWidth, bool                IsLocked,
	MagnetType                                                               MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
