/*
 * Keeps an equidistant price channel's pixel-space rendering model in step with its UI-thread
 * drawing by handing each task to injected services and sub-strategies. Creation and duplication
 * go through the create-rendering-model service. Settings updates and transformation changes go to
 * the main three-point line, the additional line, the text shape and the frame, one after another.
 * Hit-testing checks those parts in a fixed priority order, and drags go to the move-shape
 * service. UpdateDrawingPoints works the other way: it reads the model's pixel positions back into
 * the drawing's start point, end point and price distance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelInteractionStrategy))]
public sealed class EquidistantPriceChannelInteractionStrategy : AbstractRenderingModelInteractionStrategy<IEquidistantPriceChannelRenderingModel, IUIThreadEquidistantPriceChannel>,
                                                                 IEquidistantPriceChannelInteractionStrategy
{
    private readonly IBeamAngleService _beamAngleService;
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;
    private readonly IEquidistantPriceChannelAdditionalLineInteractionStrategy _equidistantPriceChannelAdditionalLineInteractionStrategy;
    private readonly IEquidistantPriceChannelAdjustFrameService _equidistantPriceChannelAdjustFrameService;
    private readonly IEquidistantPriceChannelCalculateDistanceInPixelsService _equidistantPriceChannelCalculateDistanceInPixelsService;
    private readonly IEquidistantPriceChannelCreateRenderingModelService _equidistantPriceChannelCreateRenderingModelService;
    private readonly IEquidistantPriceChannelFrameInteractionStrategy _equidistantPriceChannelFrameInteractionStrategy;
    private readonly IEquidistantPriceChannelMoveShapeService _equidistantPriceChannelMoveShapeService;
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance, made by converting 20 with the ToPixels extension. GetTappedShape passes it
    /// to TapBounds.Contains, so a tap just outside the channel's boundary box still reaches the
    /// marker and frame checks.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    /// <summary>
    /// The base type is given UIThreadDrawingType.EquidistantPriceChannel. The constructor only
    /// stores the dependencies; a single move-shape service instance handles every drag.
    /// </summary>
    public EquidistantPriceChannelInteractionStrategy(IEquidistantPriceChannelAdjustFrameService equidistantPriceChannelAdjustFrameService,
                                                      IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
                                                      IEquidistantPriceChannelAdditionalLineInteractionStrategy equidistantPriceChannelAdditionalLineInteractionStrategy,
                                                      ILineParametersFactory lineParametersFactory,
                                                      IEquidistantPriceChannelMoveShapeService equidistantPriceChannelMoveShapeService,
                                                      IEquidistantPriceChannelCreateRenderingModelService equidistantPriceChannelCreateRenderingModelService,
                                                      IEquidistantPriceChannelFrameInteractionStrategy equidistantPriceChannelFrameInteractionStrategy,
                                                      IEquidistantPriceChannelCalculateDistanceInPixelsService equidistantPriceChannelCalculateDistanceInPixelsService,
                                                      IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService,
                                                      IBeamAngleService beamAngleService)
        : base(UIThreadDrawingType.EquidistantPriceChannel)
    {
        _equidistantPriceChannelAdjustFrameService = equidistantPriceChannelAdjustFrameService;
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _equidistantPriceChannelAdditionalLineInteractionStrategy = equidistantPriceChannelAdditionalLineInteractionStrategy;
        _lineParametersFactory = lineParametersFactory;
        _equidistantPriceChannelMoveShapeService = equidistantPriceChannelMoveShapeService;
        _equidistantPriceChannelCreateRenderingModelService = equidistantPriceChannelCreateRenderingModelService;
        _equidistantPriceChannelFrameInteractionStrategy = equidistantPriceChannelFrameInteractionStrategy;
        _equidistantPriceChannelCalculateDistanceInPixelsService = equidistantPriceChannelCalculateDistanceInPixelsService;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
        _beamAngleService = beamAngleService;
    }

    /// <summary>
    /// Builds the model from the drawing, the screen bounds and the transformations in one service
    /// call.
    /// </summary>
    public override IEquidistantPriceChannelRenderingModel CreateRenderingModel(IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel,
                                                                                Bounds screenBounds,
                                                                                IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                                                                IChartSymbolWrapper chartSymbolWrapper)
    {
        return _equidistantPriceChannelCreateRenderingModelService.CreateRenderingModel(uiThreadEquidistantPriceChannel, screenBounds, uiThreadTransformationsProvider);
    }

    /// <summary>
    /// The duplicate service is given the original drawing's start and end points and a callback.
    /// The callback turns whatever pixel coordinates the service produces into a model for the new
    /// drawing.
    /// </summary>
    public override IEquidistantPriceChannelRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadEquidistantPriceChannel newUIThreadEquidistantPriceChannel,
                                                                                                    IUIThreadEquidistantPriceChannel originalUIThreadEquidistantPriceChannel,
                                                                                                    Bounds screenBounds,
                                                                                                    IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                                                                                    IChartSymbolWrapper chartSymbolWrapper)
    {
        return _duplicateTwoPointsRenderingModelService.Duplicate(uiThreadTransformationsProvider,
                                                                  originalUIThreadEquidistantPriceChannel.StartPoint,
                                                                  originalUIThreadEquidistantPriceChannel.EndPoint,
                                                                  (startPixelCoordinates, endPixelCoordinates) =>
                                                                  {
                                                                      // The channel width is taken from the original
                                                                      // drawing, not the new one. The copy therefore gets
                                                                      // the original's pixel distance between the main and
                                                                      // additional lines, placed at the callback's start
                                                                      // and end coordinates.
                                                                      var distanceInPixels = _equidistantPriceChannelCalculateDistanceInPixelsService.Calculate(originalUIThreadEquidistantPriceChannel, uiThreadTransformationsProvider);

                                                                      return _equidistantPriceChannelCreateRenderingModelService.CreateRenderingModel(newUIThreadEquidistantPriceChannel,
                                                                                                                                                      startPixelCoordinates,
                                                                                                                                                      endPixelCoordinates,
                                                                                                                                                      distanceInPixels);
                                                                  });
    }

    /// <summary>
    /// Line parameters are built once from the drawing and shared by the main line, the additional
    /// line and the frame, so all three get the same settings and the same ExtendToInfinity flag.
    /// The text shape is adjusted by the beam angle service, and the lock state is copied so the
    /// model reflects the drawing's IsLocked.
    /// </summary>
    public override void UpdateRenderingModel(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                                              IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel,
                                              IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                              Bounds screenBounds)
    {
        var lineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadEquidistantPriceChannel);

        _threePointsLineInteractionStrategy.UpdateRenderingModel(equidistantPriceChannelRenderingModel.MainThreePointsLineModel, uiThreadEquidistantPriceChannel.ExtendToInfinity, lineParameters);
        _equidistantPriceChannelAdditionalLineInteractionStrategy.UpdateRenderingModel(equidistantPriceChannelRenderingModel.AdditionalLineModel, uiThreadEquidistantPriceChannel.ExtendToInfinity, lineParameters);
        _beamAngleService.AdjustTextShape(equidistantPriceChannelRenderingModel.TextShape, uiThreadEquidistantPriceChannel);
        _equidistantPriceChannelFrameInteractionStrategy.UpdateRenderingModelSettings(equidistantPriceChannelRenderingModel.FrameShape, uiThreadEquidistantPriceChannel.ExtendToInfinity, lineParameters);
        equidistantPriceChannelRenderingModel.IsLocked = uiThreadEquidistantPriceChannel.IsLocked;
    }

    /// <summary>
    /// Returns the first matching part in this order: additional line, main-line markers, frame.
    /// Returns null when the tap is outside the tolerant boundary or nothing matches. Where the
    /// additional line's marker overlaps a main-line marker, the additional line wins because it is
    /// checked first.
    /// </summary>
    public override IShape GetTappedShape(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                                          PixelCoordinates pixelCoordinates)
    {
        // TapBounds is the joined boundary of both lines. Testing it with the tolerance first
        // skips every per-shape test for taps far from the channel.
        if (equidistantPriceChannelRenderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels) == false)
        {
            return null;
        }

        // Asked first, so the additional line's hits take precedence over anything on the main
        // line.
        var additionalLineTap = _equidistantPriceChannelAdditionalLineInteractionStrategy.GetTappedShape(equidistantPriceChannelRenderingModel.AdditionalLineModel, pixelCoordinates);

        if (additionalLineTap != null)
        {
            return additionalLineTap;
        }

        // Only the main line's dots are tested here, not its body. A tap on the main line between
        // markers can therefore only come back as the frame, if the frame check accepts it.
        var threePointsDotsTap = _threePointsLineInteractionStrategy.GetTappedShapeOnlyDots(equidistantPriceChannelRenderingModel.MainThreePointsLineModel, pixelCoordinates);

        if (threePointsDotsTap != null)
        {
            return threePointsDotsTap;
        }

        // The frame is the last resort. Selecting it lets MoveShape translate the whole channel.
        if (_equidistantPriceChannelFrameInteractionStrategy.IsTapped(equidistantPriceChannelRenderingModel.FrameShape, pixelCoordinates))
        {
            return equidistantPriceChannelRenderingModel.FrameShape;
        }

        return null;
    }

    /// <summary>
    /// Forwards the drag to the move-shape service, which changes the model's pixel geometry
    /// directly. The drawing's price and time points are written later by UpdateDrawingPoints.
    /// </summary>
    public override void MoveShape(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                                   IShape shape,
                                   PixelCoordinates newCenterCoordinates,
                                   IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                   Bounds screenBounds)
    {
        _equidistantPriceChannelMoveShapeService.MoveShape(equidistantPriceChannelRenderingModel, shape, newCenterCoordinates);
    }

    /// <summary>
    /// Recomputes pixel geometry from the drawing's stored price and time values, for example after
    /// the chart's transformations change. Both lines are repositioned first. The angle is adjusted
    /// and the frame is refitted afterwards, so those two steps see the lines' new coordinates.
    /// </summary>
    public override void HandleTransformationChanges(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                                                     IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel,
                                                     IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                                     Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.HandleTransformationChanges(equidistantPriceChannelRenderingModel.MainThreePointsLineModel, uiThreadEquidistantPriceChannel.StartPoint, uiThreadEquidistantPriceChannel.EndPoint, uiThreadTransformationsProvider);

        // The additional line is placed from the same start and end points plus DistanceInPrice,
        // its price offset from the main line.
        _equidistantPriceChannelAdditionalLineInteractionStrategy.HandleTransformationChanges(equidistantPriceChannelRenderingModel.AdditionalLineModel, uiThreadEquidistantPriceChannel.StartPoint, uiThreadEquidistantPriceChannel.EndPoint, uiThreadEquidistantPriceChannel.DistanceInPrice, uiThreadTransformationsProvider);

        equidistantPriceChannelRenderingModel.AdjustAngle(_beamAngleService);

        _equidistantPriceChannelAdjustFrameService.AdjustFrame(equidistantPriceChannelRenderingModel);
    }

    /// <summary>
    /// Inverse of HandleTransformationChanges: converts the model's current pixel positions into
    /// chart points and stores them on the drawing.
    /// </summary>
    public override void UpdateDrawingPoints(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel, IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        var mainLineStart = uiThreadTransformationsProvider.GetPoint(equidistantPriceChannelRenderingModel.MainThreePointsLineModel.LineShape.StartPixelCoordinates);
        var mainLineEnd = uiThreadTransformationsProvider.GetPoint(equidistantPriceChannelRenderingModel.MainThreePointsLineModel.LineShape.EndPixelCoordinates);
        // Channel width in price is the price at the additional line's start minus the price at
        // the main line's start. Example: main start at 100.0 and additional start at 102.5 give a
        // DistanceInPrice of 2.5.
        var additionalLineStartPrice = uiThreadTransformationsProvider.GetPoint(equidistantPriceChannelRenderingModel.AdditionalLineModel.LineShape.StartPixelCoordinates).Price - mainLineStart.Price;

        uiThreadEquidistantPriceChannel.StartPoint.Price = mainLineStart.Price;
        uiThreadEquidistantPriceChannel.StartPoint.DateTime = mainLineStart.DateTime;

        uiThreadEquidistantPriceChannel.EndPoint.Price = mainLineEnd.Price;
        uiThreadEquidistantPriceChannel.EndPoint.DateTime = mainLineEnd.DateTime;

        // The difference is nullable: if either price is null, lifted subtraction yields null, and
        // GetValueOrDefault stores 0.
        uiThreadEquidistantPriceChannel.DistanceInPrice = additionalLineStartPrice.GetValueOrDefault();
    }
}
