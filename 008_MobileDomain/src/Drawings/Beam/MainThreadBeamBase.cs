/*
 * Holds a two-point line drawing on top of its JSON, whose parameters are the common trend-line
 * set. The constructor wraps PointA and PointB as the start and end points, so the JSON must carry
 * Points with both of them. The two flags write straight into the parameters and raise a settings
 * change only when the value actually changes.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings.Beam;

public abstract class MainThreadBeamBase<TJson>
	: MainThreadDrawingWithLinesBase<TJson, CommonTrendLineParametersJson>,
		IMainThreadBeam
	where TJson : MultiplePointsDrawingJson<CommonTrendLineParametersJson, Drawing2PointsJson>
{
	protected MainThreadBeamBase(TJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId)
	{
		StartPoint = new PointWithJson(DrawingJson.Points.NotNull().PointA.NotNull());
		EndPoint = new PointWithJson(DrawingJson.Points.NotNull().PointB.NotNull());
	}

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

    public bool ExtendToInfinity
    {
		get => Parameters.Infinity;
		set
		{
			if (Parameters.Infinity == value)
				return;

			Parameters.Infinity = value;
			RaiseSettingsChanged();
		}
	}

    public bool ShowAngle
    {
		get => Parameters.ShowAngle;
		set
		{
			if (Parameters.ShowAngle == value)
				return;

			Parameters.ShowAngle = value;
			RaiseSettingsChanged();
		}
	}

	public void Rotate(RotationDirection rotationDirection)
	{
		(var startPoint, var endPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

		// The point properties are get-only, so the rotated coordinates are copied into the
		// existing objects. The points update is raised once, after both points hold their new
		// values.
		StartPoint.DateTime = startPoint.DateTime;
		StartPoint.Price = startPoint.Price;

		EndPoint.DateTime = endPoint.DateTime;
		EndPoint.Price = endPoint.Price;

		RaisePointsUpdatedFromMainThread();
	}
}
