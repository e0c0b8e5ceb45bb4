/*
 * Same payload as the main-thread variant, but a distinct record type.
 */
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

public sealed record UpdateUiThreadDrawingSelectedShapeMessage(string DrawingId, SelectedShape SelectedShape);
