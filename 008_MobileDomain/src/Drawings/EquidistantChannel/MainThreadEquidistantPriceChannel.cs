/*
 * Holds an equidistant price channel on top of its JSON: two wrapped points, a distance, and the
 * infinity and angle flags. Its point handling and Rotate repeat the beam's steps, but the class
 * does not derive from MainThreadBeamBase, so a change made to one is not picked up by the other.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Beam;

namespace Mobile.Domain.Drawings.EquidistantChannel;

public class MainThreadEquidistantPriceChannel
	: MainThreadDrawingWithLinesBase<EquidistantChannelDrawingJson, EquidistantChannelDrawingParametersJson>,
		IMainThreadEquidistantPriceChannel
{
	public MainThreadEquidistantPriceChannel(EquidistantChannelDrawingJson drawingJson, string? originalDrawingId)
		: base(drawingJson, originalDrawingId)
	{
		StartPoint = new PointWithJson(DrawingJson.Points.NotNull().PointA.NotNull());
		EndPoint = new PointWithJson(DrawingJson.Points.NotNull().PointB.NotNull());
	}

	public void Rotate(RotationDirection rotationDirection)
	{
		(var startPoint, var endPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

		// Coordinates are copied into the get-only points, and the points update is raised once
		// both are set.
		StartPoint.DateTime = startPoint.DateTime;
		StartPoint.Price = startPoint.Price;

		EndPoint.DateTime = endPoint.DateTime;
		EndPoint.Price = endPoint.Price;

		RaisePointsUpdatedFromMainThread();
	}

	public IPoint StartPoint { get; }

	public IPoint EndPoint { get; }

	public double Distance
	{
		get => Parameters.Distance.ToDouble();
		set
		{
			// The value is converted to decimal before the comparison, so a double that converts
			// to the stored decimal leaves Parameters untouched.
			var decimalValue = value.ToDecimal();
			if (Parameters.Distance == decimalValue)
				return;

			Parameters.Distance = decimalValue;
		}
	}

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
}
