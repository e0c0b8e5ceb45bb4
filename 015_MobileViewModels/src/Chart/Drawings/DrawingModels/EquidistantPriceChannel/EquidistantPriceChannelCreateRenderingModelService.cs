/*
 * Builds the full rendering model of an equidistant price channel. It holds the main three-point
 * line, the parallel line, an angle text and a frame covering both lines. The public entry first
 * chooses pixel positions. A brand-new drawing gets a fixed layout based on the screen size, and a
 * stored one has its points converted. The pixel overload then builds the shapes through the
 * injected strategies and services.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelCreateRenderingModelService))]
public sealed class EquidistantPriceChannelCreateRenderingModelService : IEquidistantPriceChannelCreateRenderingModelService
{
	private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;
	private readonly IEquidistantPriceChannelAdditionalLineInteractionStrategy _equidistantPriceChannelAdditionalLineInteractionStrategy;
	private readonly IEquidistantPriceChannelCalculateDistanceInPixelsService _equidistantPriceChannelCalculateDistanceInPixelsService;
	private readonly IBeamAngleService _beamAngleService;
	private readonly IIsLineTappedService _isLineTappedService;

	public EquidistantPriceChannelCreateRenderingModelService(IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
		IEquidistantPriceChannelAdditionalLineInteractionStrategy equidistantPriceChannelAdditionalLineInteractionStrategy,
		IEquidistantPriceChannelCalculateDistanceInPixelsService equidistantPriceChannelCalculateDistanceInPixelsService,
		ILineParametersFactory lineParametersFactory,
		IBeamAngleService beamAngleService,
		IIsLineTappedService isLineTappedService)
	{
		_threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
		_equidistantPriceChannelAdditionalLineInteractionStrategy = equidistantPriceChannelAdditionalLineInteractionStrategy;
		_equidistantPriceChannelCalculateDistanceInPixelsService = equidistantPriceChannelCalculateDistanceInPixelsService;
		_beamAngleService = beamAngleService;
		_isLineTappedService = isLineTappedService;
	}

	public IEquidistantPriceChannelRenderingModel CreateRenderingModel(IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel, Bounds screenBounds,
		IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		// When the points count as new, no chart points are used and a default layout is derived
		// from the screen. Example: 800x600 gives yOffset 200 and xOffset 200, start (200,400),
		// end (600,200), and distance (200-400)/4 = -50.
		if (_threePointsLineInteractionStrategy.IsNewDrawing(uiThreadEquidistantPriceChannel.StartPoint, uiThreadEquidistantPriceChannel.EndPoint))
		{
			double yOffset = screenBounds.Height / 3;

			double xOffset = screenBounds.Width / 4;
			double y1Pixel = screenBounds.Height - yOffset;
			var startPixelCoordinates = new PixelCoordinates(xOffset, y1Pixel);
			var endPixelCoordinates = new PixelCoordinates(screenBounds.Width - xOffset, yOffset);
			double distanceInPixels = (endPixelCoordinates.Y - startPixelCoordinates.Y) / 4;
			return CreateRenderingModel(uiThreadEquidistantPriceChannel, startPixelCoordinates, endPixelCoordinates, distanceInPixels);
		}

		// A stored drawing converts its start and end to pixels. The gap between the lines comes
		// from the price distance, so it keeps up with zoom and scroll.
		PixelCoordinates startCoordinates = uiThreadTransformationsProvider.GetPixelCoordinates(uiThreadEquidistantPriceChannel.StartPoint);
		PixelCoordinates endCoordinates = uiThreadTransformationsProvider.GetPixelCoordinates(uiThreadEquidistantPriceChannel.EndPoint);
		double distanceToAdditionalLineInPixels = _equidistantPriceChannelCalculateDistanceInPixelsService.Calculate(uiThreadEquidistantPriceChannel, uiThreadTransformationsProvider);
		return CreateRenderingModel(uiThreadEquidistantPriceChannel, startCoordinates, endCoordinates, distanceToAdditionalLineInPixels);
	}

	/// <summary>
	/// Takes pixel inputs so it works the same for the default layout and for converted points. The
	/// parallel line is the main line moved vertically by distanceToAdditionalLineInPixels.
	/// </summary>
	public IEquidistantPriceChannelRenderingModel CreateRenderingModel(IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel, PixelCoordinates startPixelCoordinates,
		PixelCoordinates endPixelCoordinates,
		double distanceToAdditionalLineInPixels)
	{
		IThreePointsLineModel threePointsLineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startPixelCoordinates, endPixelCoordinates);
		PixelCoordinates additionalLineStartPoint = startPixelCoordinates.TranslateByY(distanceToAdditionalLineInPixels);
		PixelCoordinates additionalLineEndPoint = endPixelCoordinates.TranslateByY(distanceToAdditionalLineInPixels);

		IEquidistantPriceChannelAdditionalLineModel additionalLineModel = _equidistantPriceChannelAdditionalLineInteractionStrategy.CreateRenderingModel(
			additionalLineStartPoint, additionalLineEndPoint);

		// The angle text is built from the main line's pixel ends and the source drawing only.
		ITextShape textShape = _beamAngleService.CreateTextShape(startPixelCoordinates, endPixelCoordinates, uiThreadEquidistantPriceChannel);

		// The frame gets both lines' endpoints, so a tap can hit either line.
		var borderShape = new EquidistantPriceChannelFrameShape(startPixelCoordinates, endPixelCoordinates, additionalLineStartPoint, additionalLineEndPoint, _isLineTappedService);
		var equidistantPriceChannelRenderingModel = new EquidistantPriceChannelRenderingModel(uiThreadEquidistantPriceChannel.DrawingId, threePointsLineModel, additionalLineModel, textShape, borderShape);
		return equidistantPriceChannelRenderingModel;
	}
}
