/*
 * Holds one drawing level's percentage, dash, width and colour as immutable data.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Being a record, levels with equal values compare equal.
/// </summary>
public record UIThreadDrawingLevel(double Percentage, int LineDash, int LineWidth, Core.Tools.System.Argb Argb);
