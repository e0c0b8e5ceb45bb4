/*
 * Keeps the last line and fill settings applied to a fillable drawing, one entry per drawing type,
 * in a shared collection memento keyed by DrawingType. Reads fall back to defaults when a type has
 * no entry yet. SaveParameters writes all six settings of the entry in one call.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.Fillable;

[Export(InstanceKind.Dependency, typeof(ILastEditedFillableDrawingParametersProvider))]
public sealed class LastEditedFillableDrawingParametersProvider : LastEditedDrawingParametersProviderBase
<FillableDrawingParametersMemento>, ILastEditedFillableDrawingParametersProvider
{
    public LastEditedFillableDrawingParametersProvider(DrawingParametersCollectionMemento
        <FillableDrawingParametersMemento> drawingParametersCollectionMemento)
        : base(drawingParametersCollectionMemento)
    {
    }

    public Argb GetFillArgb(DrawingType drawingType)
    {
        if (DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var memento))
        {
            return memento.FillColor.ToArgb();
        }

        // This type has no stored entry yet, so the chart-wide default color is used.
        return ChartConstants.DefaultDrawingArgb;
    }

    public int GetFillOpacity(DrawingType drawingType)
    {
        // A type with no stored entry reports a fill opacity of 0.
        return DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var memento)
            ? memento.FillOpacity
            : 0;
    }

    public void SaveParameters(DrawingType drawingType, Argb argb, int lineWidth, int lineDash, int opacity,
        Argb fillColor, int fillOpacity)
    {
        // An existing entry object is reused and changed in place; a new memento is created only
        // for a type that is not stored yet.
        var parameters = DrawingParametersCollectionMemento.Parameters.TryGetValue(drawingType, out var old)
            ? old
            : new FillableDrawingParametersMemento();
        parameters.Color = argb.ToColorMemento();
        parameters.LineWidth = lineWidth;
        parameters.LineDash = lineDash;
        parameters.Opacity = opacity;
        parameters.FillColor = fillColor.ToColorMemento();
        parameters.FillOpacity = fillOpacity;
        // For a new type the indexer adds the entry; for an existing one it reassigns the same
        // object.
        DrawingParametersCollectionMemento.Parameters[drawingType] = parameters;
    }
}
