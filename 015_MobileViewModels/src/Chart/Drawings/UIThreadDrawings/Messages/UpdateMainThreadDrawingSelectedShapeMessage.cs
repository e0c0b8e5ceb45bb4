/*
 * Immutable value-compared record pairing a drawing id with a selected shape.
 */
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

public sealed record UpdateMainThreadDrawingSelectedShapeMessage(string DrawingId, SelectedShape SelectedShape);
