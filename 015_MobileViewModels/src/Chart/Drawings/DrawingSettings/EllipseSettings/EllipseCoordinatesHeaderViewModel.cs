/*
 * Builds the header text for one of the two diagonal ellipse handles. The text is the Coordinate1
 * or Coordinate2 string followed, in parentheses, by the localized corner of the bounding box that
 * the handle currently occupies. The text lives in a calculated field that is recomputed whenever
 * the ellipse reports moved points, and the detection service supplies the corner. Dispose
 * detaches both point handlers.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Selection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.EllipseSettings;

/// <summary>
/// Header for one of the two diagonal ellipse handles: the coordinate title and, in parentheses,
/// the corner of the bounding box the handle currently occupies.
/// </summary>
public class EllipseCoordinatesHeaderViewModel : ViewModel, IHeaderDrawingParameterViewModel
{
    private readonly IEllipseSelectedPointPositionDetectionService _detectionService;
    private readonly IMainThreadEllipse _mainThreadEllipse;
    private readonly ICalculatedField<string> _nameField;
    private readonly RectangleSelectedShape _shape;

    public EllipseCoordinatesHeaderViewModel(
        RectangleSelectedShape shape,
        IMainThreadEllipse mainThreadEllipse,
        IEllipseSelectedPointPositionDetectionService detectionService)
    {
        _shape = shape;
        _mainThreadEllipse = mainThreadEllipse;
        _detectionService = detectionService;
        // The name is held in a calculated field so that a Refresh recomputes it and notifies a
        // change of Name.
        _nameField = this.CreateCalculatedField(nameof(Name), CalculateName);

        // Both update events are hooked because points can be moved from either thread; missing
        // one would leave the corner in the header stale.
        _mainThreadEllipse.PointsUpdatedFromUiThread += OnPointsUpdated;
        _mainThreadEllipse.PointsUpdatedFromMainThread += OnPointsUpdated;
    }

    public string Name => _nameField.Value;

    private void OnPointsUpdated(IMainThreadDrawing _) => _nameField.Refresh();

    private string CalculateName()
    {
        // Only the two diagonal handles have a header, and any other shape makes CalculateName
        // throw ArgumentOutOfRangeException.
        var title = _shape switch
        {
            RectangleSelectedShape.SideTopLeft => MobileStrings.Coordinate1,
            RectangleSelectedShape.SideBottomRight => MobileStrings.Coordinate2,
            _ => throw new ArgumentOutOfRangeException(nameof(_shape), _shape, null)
        };

        // The corner is worked out anew on every refresh, because dragging a handle past the
        // opposite one changes which corner it sits at.
        return $"{title} ({_detectionService.GetPointPosition(_mainThreadEllipse, _shape).ToLocalizedString()})";
    }

    public override void Dispose()
    {
        _mainThreadEllipse.PointsUpdatedFromUiThread -= OnPointsUpdated;
        _mainThreadEllipse.PointsUpdatedFromMainThread -= OnPointsUpdated;
        base.Dispose();
    }
}
