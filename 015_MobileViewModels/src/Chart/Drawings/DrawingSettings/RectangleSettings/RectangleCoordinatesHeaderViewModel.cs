/*
 * Builds the header text for one corner point of a rectangle drawing. The text combines the
 * coordinate's title with where that point currently lies relative to the opposite corner. The
 * text is a calculated field. It is refreshed whenever the rectangle reports moved points, whether
 * that report comes from the UI thread or the main thread. Dispose removes both subscriptions.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Selection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

public class RectangleCoordinatesHeaderViewModel : ViewModel, IHeaderDrawingParameterViewModel
{
    private readonly IMainThreadRectangle _mainThreadRectangle;
    private readonly ICalculatedField<string> _nameField;
    private readonly IRectangleSelectedPointPositionDetectionService _rectangleSelectedPointPositionDetectionService;
    private readonly RectangleSelectedShape _shape;

    public RectangleCoordinatesHeaderViewModel(
        RectangleSelectedShape shape,
        IMainThreadRectangle mainThreadRectangle,
        IRectangleSelectedPointPositionDetectionService rectangleSelectedPointPositionDetectionService)
    {
        _shape = shape;
        _mainThreadRectangle = mainThreadRectangle;
        _rectangleSelectedPointPositionDetectionService = rectangleSelectedPointPositionDetectionService;

        // The field takes CalculateName as its source and is tied to the Name property, so a
        // Refresh recomputes the value.
        _nameField = this.CreateCalculatedField(nameof(Name), CalculateName);

        // Both events are handled because the points can change from either thread, and the text
        // must follow both.
        _mainThreadRectangle.PointsUpdatedFromUiThread += OnPointsUpdated;
        _mainThreadRectangle.PointsUpdatedFromMainThread += OnPointsUpdated;
    }

    public string Name => _nameField.Value;

    private void OnPointsUpdated(IMainThreadDrawing _)
    {
        _nameField.Refresh();
    }

    private string CalculateName()
    {
        var shapeTitle = CalculateCoordinateTitle(_shape);
        // The position depends on the current points, which is why the name is recomputed after
        // each update.
        var position = _rectangleSelectedPointPositionDetectionService.GetPointPosition(_mainThreadRectangle, _shape).ToLocalizedString();

        // For example, the top-left side whose point sits above and later than the other corner
        // gives the Coordinate1 text followed by the TopRight text in parentheses.
        return $"{shapeTitle} ({position})";
    }

    /// <summary>
    /// Only the two corner sides have a title; any other shape throws once the name is calculated.
    /// </summary>
    private string CalculateCoordinateTitle(RectangleSelectedShape shape)
        => shape switch
           {
               RectangleSelectedShape.SideTopLeft => MobileStrings.Coordinate1,
               RectangleSelectedShape.SideBottomRight => MobileStrings.Coordinate2,
               _ => throw new ArgumentOutOfRangeException(nameof(shape), shape, null)
           };

    public override void Dispose()
    {
        _mainThreadRectangle.PointsUpdatedFromUiThread -= OnPointsUpdated;
        _mainThreadRectangle.PointsUpdatedFromMainThread -= OnPointsUpdated;

        base.Dispose();
    }
}
