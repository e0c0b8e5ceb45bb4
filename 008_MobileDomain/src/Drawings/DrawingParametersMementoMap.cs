/*
 * Registers the four members of DrawingParametersMemento with the mapper, each by its name, a
 * getter and a setter, so the mapper can read and write them; Color goes through MapAsReference
 * while LineDash, LineWidth and Opacity use Map.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings;

public class DrawingParametersMementoMap : ClassMap<DrawingParametersMemento>
{
  public DrawingParametersMementoMap()
  {
    Map(nameof(DrawingParametersMemento.LineDash), 
      m => m.LineDash, (m, value) => m.LineDash = value);
    
    Map(nameof(DrawingParametersMemento.LineWidth), 
      m => m.LineWidth, (m, value) => m.LineWidth = value);
    
    MapAsReference(nameof(DrawingParametersMemento.Color), 
      m => m.Color, (m, value) => m.Color = value);
    
    Map(nameof(DrawingParametersMemento.Opacity), 
      m => m.Opacity, (m, value) => m.Opacity = value);
  }
}
