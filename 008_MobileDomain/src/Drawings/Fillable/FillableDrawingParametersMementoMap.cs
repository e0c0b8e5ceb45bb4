/*
 * Registers how the mapper reads and writes each property of the fillable parameters memento: the
 * four inherited line settings plus fill color and fill opacity, with both colors mapped as
 * references.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Drawings.Fillable;

public class FillableDrawingParametersMementoMap : ClassMap<FillableDrawingParametersMemento>
{
    public FillableDrawingParametersMementoMap()
    {
        Map(m => m.LineDash, (m, value) => m.LineDash = value);
        Map(m => m.LineWidth, (m, value) => m.LineWidth = value);
        MapAsReference(m => m.Color, (m, value) => m.Color = value);
        Map(m => m.Opacity, (m, value) => m.Opacity = value);
        MapAsReference(m => m.FillColor, (m, value) => m.FillColor = value);
        Map(m => m.FillOpacity, (m, value) => m.FillOpacity = value);
    }
}
