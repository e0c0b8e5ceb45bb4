/*
 * Stored style for one drawing; LineWidth starts at 1, dash and opacity at 0.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings;

public class DrawingParametersMemento
{
    public ColorMemento Color { get; set; } = new();
    public int LineDash { get; set; }
    public int LineWidth { get; set; } = 1;
    public int Opacity { get; set; }
}
