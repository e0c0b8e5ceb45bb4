/*
 * Persisted line settings plus the fill opacity and fill color.
 */
namespace Mobile.Domain.Drawings.Fillable;

public class FillableDrawingParametersMemento : DrawingParametersMemento
{
    public int FillOpacity { get; set; }
    public Persistence.ColorMemento FillColor { get; set; } = new();
}
