using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

/// <summary>
/// Keeps the parts of a channel that follow its two lines in step with them; call after either
/// line has moved.
/// </summary>
public static class EquidistantPriceChannelRenderingModelExtensions
{
	/// <summary>
	/// The frame's four corners are the ends of the main line and of the additional line.
	/// </summary>
	public static void AdjustFrame(this IEquidistantPriceChannelRenderingModel renderingModel)
	{
		var mainLine = renderingModel.MainThreePointsLineModel.LineShape;
		var additionalLine = renderingModel.AdditionalLineModel.LineShape;
		var frame = renderingModel.FrameShape;

		frame.MainStartPixelCoordinates = mainLine.StartPixelCoordinates;
		frame.MainEndPixelCoordinates = mainLine.EndPixelCoordinates;
		frame.AdditionalStartPixelCoordinates = additionalLine.StartPixelCoordinates;
		frame.AdditionalEndPixelCoordinates = additionalLine.EndPixelCoordinates;
	}

	/// <summary>
	/// The angle label stays at the middle of the main line and shows that line's current angle.
	/// </summary>
	public static void AdjustAngle(this IEquidistantPriceChannelRenderingModel renderingModel, IBeamAngleService beamAngleService)
	{
		beamAngleService.AdjustTextShapeToMiddlePoint(renderingModel.TextShape, renderingModel.MainThreePointsLineModel);
	}
}
