/*
 * Immutable message carrying the full text-drawing settings for the drawing named by DrawingId.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;

/// <summary>
/// Each colour has its own opacity percentage, and the lock state and magnet type travel with the
/// text styling.
/// </summary>
public sealed record UpdateUIThreadTextSettingsMessage(
    string DrawingId,
    string Text,
    int TextSize,
    bool IsBold,
    bool IsItalic,
    Core.Tools.System.Argb TextArgb,
    int TextColorOpacityPercent,
    Core.Tools.System.Argb BorderArgb,
    int BorderOpacityPercent,
    Core.Tools.System.Argb BackgroundArgb,
    int BackgroundColorOpacityPercent,
    bool IsLocked,
    Mobile.Domain.Drawings.Magnet.MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
