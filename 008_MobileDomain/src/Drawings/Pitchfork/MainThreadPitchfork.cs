/*
 * Represents a placed pitchfork drawing backed by its JSON object. It exposes the three anchor
 * points A, B and C and the pitchfork kind, while opacity and levels come from the base class.
 */
using Mobile.Domain.Chart.JsonObjects;

using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork
{
	public class MainThreadPitchfork : MainThreadDrawingWithOpacityAndLevels<MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing3PointsJson>, CommonLineDrawingParametersJson, Drawing3PointsJson>, IMainThreadPitchfork
	{
		public MainThreadPitchfork(MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing3PointsJson> drawingJson, string originalDrawingId, PitchforkType pitchforkType) : base(drawingJson, originalDrawingId)
		{
			// Each anchor wraps its JSON point in a PointWithJson, and NotNull is applied to
			// Points and to each point before wrapping.
			PointA = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
			PointB = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
			PointC = new PointWithJson(drawingJson.Points.NotNull().PointC.NotNull());
			// The kind comes from the caller, not from the JSON, and it cannot change after
			// construction.
			PitchforkType = pitchforkType;
		}
		
		public PitchforkType PitchforkType { get; }

		public IPoint PointA { get; }
		public IPoint PointB { get; }
		public IPoint PointC { get; }
	}
}
