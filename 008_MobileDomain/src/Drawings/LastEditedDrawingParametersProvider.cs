/*
 * Answers the default line settings for a drawing type from a per-type dictionary of mementos, and
 * falls back to fixed values when that type has no saved entry. SaveLineParameters writes into the
 * same dictionary. The monitor calls it whenever a line drawing's settings change, so later reads
 * return the most recently edited values for that type.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings;

[Export(typeof(ILastEditedDrawingParametersProvider), InstanceKind.Transient)]
public sealed class LastEditedDrawingParametersProvider : LastEditedDrawingParametersProviderBase<DrawingParametersMemento>
{
  public LastEditedDrawingParametersProvider(DrawingParametersCollectionMemento<DrawingParametersMemento> drawingParametersCollectionMemento)
    : base(drawingParametersCollectionMemento)
  {
  }
}

/// <summary>
/// T must have a parameterless constructor because SaveLineParameters creates a fresh memento the
/// first time a type is saved. Subclasses can pass a derived memento type that carries extra
/// fields.
/// </summary>
public abstract class LastEditedDrawingParametersProviderBase<T>(DrawingParametersCollectionMemento<T> drawingParametersCollectionMemento) :
  ILastEditedDrawingParametersProvider
  where T : DrawingParametersMemento, new()
{
  // ReSharper disable once MemberCanBePrivate.Global
  protected DrawingParametersCollectionMemento<T> DrawingParametersCollectionMemento { get; } = drawingParametersCollectionMemento;

  /// <summary>
  /// With no saved entry, the defaults are dash 0 here, width 1, ChartConstants.DefaultDrawingArgb
  /// and the opacity chosen below.
  /// </summary>
  public int GetLineDash(DrawingType drawingType) =>
    DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var item)
      ? item.LineDash
      : 0;

  public int GetLineWidth(DrawingType drawingType) =>
    DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var item)
      ? item.LineWidth
      : 1;

  public Argb GetArgb(DrawingType drawingType) =>
    DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var item)
      ? item.Color.ToArgb()
      : ChartConstants.DefaultDrawingArgb;

  /// <summary>
  /// With no saved entry, the nine listed types default to opacity 100 and every other type
  /// defaults to 0.
  /// </summary>
  public int GetOpacity(DrawingType drawingType) =>
    DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var item)
      ? item.Opacity
      : drawingType switch
        {
          DrawingType.HorizontalLine => 100,
          DrawingType.VerticalLine => 100,
          DrawingType.TrendLine => 100,
          DrawingType.RayLine => 100,
          DrawingType.EquidistantChannel => 100,
          DrawingType.ArrowLine => 100,
          DrawingType.Ellipse => 100,
          DrawingType.Rectangle => 100,
          DrawingType.Triangle => 100,
          _ => 0
        };

  /// <summary>
  ///   Сохраняет параметры.
  /// </summary>
  public void SaveLineParameters(DrawingType drawingType, Argb argb, int lineWidth, int lineDash, int opacity = default)
  {
    // An existing memento is reused in place, so any extra members of a derived T keep their
    // values and only the four line fields are overwritten.
    var drawingParametersMemento =
      DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var memento)
        ? memento
        : new T();

    drawingParametersMemento.Color = argb.ToColorMemento();
    drawingParametersMemento.LineDash = lineDash;
    drawingParametersMemento.LineWidth = lineWidth;
    // The opacity parameter defaults to 0, so a caller that omits it stores 0 for that type.
    drawingParametersMemento.Opacity = opacity;

    // The indexer adds the entry on the first save and re-stores the same instance on later saves.
    DrawingParametersCollectionMemento.Parameters[drawingType] = drawingParametersMemento;
  }
}
