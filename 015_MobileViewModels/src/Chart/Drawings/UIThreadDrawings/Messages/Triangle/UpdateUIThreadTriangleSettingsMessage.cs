/*
 * Positional record bundling a triangle drawing's settings for the UI thread: line colour, dash,
 * width and opacity, lock state, magnet type, and a separate fill colour and fill opacity.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;

public sealed record UpdateUIThreadTriangleSettingsMessage(string DrawingId, Core.Tools.System.Argb Argb, int LineDash, int LineWidth, int OpacityPercent, bool IsLocked, Mobile.Domain.Drawings.Magnet.MagnetType MagnetType, Core.Tools.System.Argb FillArgb, int FillOpacityPercent) : Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.IUpdateUIThreadDrawingSettingsMessage;
