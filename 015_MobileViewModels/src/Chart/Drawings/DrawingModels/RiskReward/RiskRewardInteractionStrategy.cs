using System.Runtime.CompilerServices;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings.Rectangle;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// A risk/reward drawing on a panel: its zones are placed from its points (A the top line, B the entry, C the bottom
/// line, D the right end of the entry line), a new one at the panel's centre at the distance of a valid size for its
/// money value. A drag moves a line, the right edge or, by a zone, the whole drawing; a line that sets the size stops
/// at the nearest line of a valid size. The bubbles show the risk, reward, ratio and size that the panel's calculation
/// service works out, and the drawing takes the points, distances in pips, size and ratio shown. One instance for the
/// application, so the placement strategy shares its calculation services (one a panel).
/// </summary>
[Export(InstanceKind.Single, typeof(IRiskRewardInteractionStrategy))]
public sealed class RiskRewardInteractionStrategy : AbstractRenderingModelInteractionStrategy<IRiskRewardRenderingModel, IUIThreadRiskReward>,
    IRiskRewardInteractionStrategy
{
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly ConditionalWeakTable<IPanelContext, IRiskRewardCalculationParametersService> _calculationParametersServices = new();
    private readonly Func<IPanelContext, IRiskRewardCalculationParametersService> _calculationParametersServiceFactory;
    private readonly IRiskRewardMovingValidationService _movingValidationService;
    private readonly ISetPixelCoordinatesForRiskRewardService _setPixelCoordinatesService;
    private readonly ITappedInRectangleBorderService _tappedInRectangleBorderService;

    public RiskRewardInteractionStrategy(Func<IPanelContext, IRiskRewardCalculationParametersService> calculationParametersServiceFactory,
        IRiskRewardMovingValidationService movingValidationService, ISetPixelCoordinatesForRiskRewardService setPixelCoordinatesService,
        ITappedInRectangleBorderService tappedInRectangleBorderService)
        : base(UIThreadDrawingType.RiskReward)
    {
        _calculationParametersServiceFactory = calculationParametersServiceFactory;
        _movingValidationService = movingValidationService;
        _setPixelCoordinatesService = setPixelCoordinatesService;
        _tappedInRectangleBorderService = tappedInRectangleBorderService;
    }

    /// <summary>
    /// A new drawing has its entry at the panel's centre, a quarter of the panel wide, and its lines an eighth of the
    /// panel's height away, then at the distance of the valid size nearest its money value.
    /// </summary>
    public override IRiskRewardRenderingModel CreateRenderingModel(IUIThreadRiskReward drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = NewRenderingModel(drawing.DrawingId, drawing, chartSymbolWrapper);
        if (drawing.IsNewDrawing)
        {
            var entry = new PixelCoordinates(screenBounds.Left + screenBounds.Width / 2, screenBounds.Top + screenBounds.Height / 2);
            var distance = screenBounds.Height / 8;
            _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, new PixelCoordinates(entry.X, entry.Y - distance), entry,
                new PixelCoordinates(entry.X, entry.Y + distance), new PixelCoordinates(entry.X + screenBounds.Width / 4, entry.Y));
            GetCalculationParametersService(transformationsProvider).FixPointsForValidSize(drawing, renderingModel, transformationsProvider);
        }
        else
        {
            PlaceFromPoints(renderingModel, drawing, transformationsProvider);
        }

        Calculate(renderingModel, drawing, transformationsProvider);
        return renderingModel;
    }

    /// <summary>
    /// The copy has the original's zones, set off by the duplicate offset.
    /// </summary>
    public override IRiskRewardRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadRiskReward newUIThreadDrawing,
        IUIThreadRiskReward originalUIThreadDrawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = NewRenderingModel(newUIThreadDrawing.DrawingId, originalUIThreadDrawing, chartSymbolWrapper);
        PlaceFromPoints(renderingModel, originalUIThreadDrawing, transformationsProvider);
        var entry = renderingModel.A1DotShape.PixelCoordinates;
        MoveBy(renderingModel, DuplicatedDrawingOffset.Apply(entry) - entry);
        Calculate(renderingModel, originalUIThreadDrawing, transformationsProvider);
        return renderingModel;
    }

    /// <summary>
    /// The colours, widths, dashes and opacities of the two zones, the lock, and the size and values the drawing's
    /// settings give.
    /// </summary>
    public override void UpdateRenderingModel(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        ApplyStyle(renderingModel, uiThreadDrawing);
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
        renderingModel.Size = uiThreadDrawing.Size;
        Calculate(renderingModel, uiThreadDrawing, uiThreadTransformationsProvider);
    }

    /// <summary>
    /// A new drawing, once placed, is sized again (the symbol's sizes may have come in since it was shown); a line
    /// that sets the size first goes to the nearer of the two lines of valid sizes around it, which gives the size.
    /// Then the drawing takes the points, the distances in pips, the size and (unless it is fixed) the ratio.
    /// </summary>
    public override void UpdateDrawingPoints(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        if (uiThreadDrawing.IsNewDrawing)
        {
            GetCalculationParametersService(uiThreadTransformationsProvider).FixPointsForValidSize(uiThreadDrawing, renderingModel,
                uiThreadTransformationsProvider);
        }
        else if (renderingModel.SelectedShape is { } shape && !_movingValidationService.IsNotAffectToSize(renderingModel, shape, uiThreadDrawing))
        {
            renderingModel.InvalidSizeMovingLineType = ReferenceEquals(shape, renderingModel.ADotShape) ? RiskRewardMovingLineType.TopLineMoving
                : ReferenceEquals(shape, renderingModel.BDotShape) ? RiskRewardMovingLineType.BottomLineMoving
                : RiskRewardMovingLineType.MiddleLineMoving;
            renderingModel.ValidSizeYCoordinates = GetCalculationParametersService(uiThreadTransformationsProvider)
                .GetYCoordinatesWithValidSize(renderingModel, uiThreadDrawing, shape, uiThreadTransformationsProvider);
            MoveToValidSize(renderingModel);
        }

        SetPoint(uiThreadDrawing.APoint, uiThreadTransformationsProvider.GetPoint(renderingModel.ADotShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.BPoint, uiThreadTransformationsProvider.GetPoint(renderingModel.A1DotShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.CPoint, uiThreadTransformationsProvider.GetPoint(renderingModel.BDotShape.PixelCoordinates));
        SetPoint(uiThreadDrawing.DPoint, uiThreadTransformationsProvider.GetPoint(renderingModel.C1DotShape.PixelCoordinates));
        uiThreadDrawing.Size = renderingModel.Size;

        if (Calculate(renderingModel, uiThreadDrawing, uiThreadTransformationsProvider) is not { } parameters)
            return;

        uiThreadDrawing.RiskDistance = parameters.RiskPips;
        uiThreadDrawing.RewardDistance = parameters.RewardPips;
        if (!uiThreadDrawing.IsFixedRatio)
            uiThreadDrawing.RatioValue = Math.Round(parameters.RewardPips / (parameters.RiskPips == 0 ? 1 : parameters.RiskPips), 2);
    }

    /// <summary>
    /// The top and bottom lines stay a pip (MinStepFromMiddleLine) off the entry line, which stays between them; the
    /// entry handle moves the left edge too, which stays left of the right edge; a zone moves the whole drawing.
    /// </summary>
    public override void MoveShape(IRiskRewardRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        var a = renderingModel.ADotShape.PixelCoordinates;
        var a1 = renderingModel.A1DotShape.PixelCoordinates;
        var b = renderingModel.BDotShape.PixelCoordinates;
        var c1 = renderingModel.C1DotShape.PixelCoordinates;
        var minStep = renderingModel.MinStepFromMiddleLine;

        if (ReferenceEquals(shape, renderingModel.ADotShape))
        {
            a = new PixelCoordinates(a.X, Math.Min(newCenterCoordinates.Y, a1.Y - minStep));
        }
        else if (ReferenceEquals(shape, renderingModel.BDotShape))
        {
            b = new PixelCoordinates(b.X, Math.Max(newCenterCoordinates.Y, a1.Y + minStep));
        }
        else if (ReferenceEquals(shape, renderingModel.A1DotShape))
        {
            var x = Math.Min(newCenterCoordinates.X, c1.X);
            var y = Math.Max(Math.Min(newCenterCoordinates.Y, b.Y - minStep), a.Y + minStep);
            (a, a1, b, c1) = (new PixelCoordinates(x, a.Y), new PixelCoordinates(x, y), new PixelCoordinates(x, b.Y), new PixelCoordinates(c1.X, y));
        }
        else if (ReferenceEquals(shape, renderingModel.CDotShape) || ReferenceEquals(shape, renderingModel.C1DotShape))
        {
            c1 = new PixelCoordinates(Math.Max(newCenterCoordinates.X, a.X), c1.Y);
        }
        else if (ReferenceEquals(shape, renderingModel.RewardFrameShape) || ReferenceEquals(shape, renderingModel.RiskFrameShape))
        {
            MoveBy(renderingModel, newCenterCoordinates - shape.CenterPixelCoordinates);
            return;
        }

        _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, a, a1, b, c1);
    }

    /// <summary>
    /// Keeps the stored points fixed while the chart scrolls or zooms. A drawing being placed has no points yet and
    /// stays where it is.
    /// </summary>
    public override void HandleTransformationChanges(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        if (uiThreadDrawing.IsNewDrawing)
            return;

        PlaceFromPoints(renderingModel, uiThreadDrawing, transformationsProvider);
        Calculate(renderingModel, uiThreadDrawing, transformationsProvider);
    }

    /// <summary>
    /// The bubbles show pips and money of the symbol.
    /// </summary>
    public override void HandleSymbolChanges(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        Calculate(renderingModel, uiThreadDrawing, transformationsProvider);

    /// <summary>
    /// The nearest handle first, then the nearest line anywhere along it (its handle), the right edge (C), and inside a
    /// zone the zone.
    /// </summary>
    public override IShape? GetTappedShape(IRiskRewardRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        IDotShape[] dots = [renderingModel.ADotShape, renderingModel.A1DotShape, renderingModel.BDotShape, renderingModel.CDotShape, renderingModel.C1DotShape];
        if (dots.Where(dot => dot.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
                .MinBy(dot => (dot.PixelCoordinates - pixelCoordinates).Magnitude) is { } tappedDot)
            return tappedDot;

        if (dots.Take(3).Where(dot => Math.Abs(dot.PixelCoordinates.Y - pixelCoordinates.Y) <= _maxDotsTapDistanceInPixels)
                .MinBy(dot => Math.Abs(dot.PixelCoordinates.Y - pixelCoordinates.Y)) is { } line)
            return line;

        if (Math.Abs(renderingModel.CDotShape.PixelCoordinates.X - pixelCoordinates.X) <= _maxDotsTapDistanceInPixels)
            return renderingModel.CDotShape;

        return new[] { renderingModel.RewardFrameShape, renderingModel.RiskFrameShape }.FirstOrDefault(frame =>
            Bounds.CreateByRectCoordinates(frame.APixelCoordinates.X, frame.APixelCoordinates.Y, frame.CPixelCoordinates.X,
                frame.CPixelCoordinates.Y).Contains(pixelCoordinates));
    }

    private IRiskRewardCalculationParametersService GetCalculationParametersService(IUIThreadTransformationsProvider transformationsProvider) =>
        _calculationParametersServices.GetValue(transformationsProvider.PanelContext, panelContext => _calculationParametersServiceFactory(panelContext));

    /// <summary>
    /// The reward zone is above the entry for a buy, below it for a sell.
    /// </summary>
    private RiskRewardRenderingModel NewRenderingModel(string instanceId, IUIThreadRiskReward drawing, IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = new RiskRewardRenderingModel(instanceId, drawing.OrderDirection == TradeSide.Buy, chartSymbolWrapper,
            _tappedInRectangleBorderService) { Size = drawing.Size };
        ApplyStyle(renderingModel, drawing);
        return renderingModel;
    }

    private static void ApplyStyle(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward drawing)
    {
        renderingModel.RewardFrameShape.LineParameters = new LineParameters(drawing.RewardColor, drawing.RewardLineWidth, drawing.RewardLineDash);
        renderingModel.RewardFrameShape.FillParameters = new FillParameters(drawing.RewardColor, drawing.RewardOpacityPercent);
        renderingModel.RiskFrameShape.LineParameters = new LineParameters(drawing.RiskColor, drawing.RiskLineWidth, drawing.RiskLineDash);
        renderingModel.RiskFrameShape.FillParameters = new FillParameters(drawing.RiskColor, drawing.RiskOpacityPercent);
        renderingModel.RewardBubbleShape.TextColor = drawing.RewardColor;
        renderingModel.RiskBubbleShape.TextColor = drawing.RiskColor;
        foreach (var dot in new[] { renderingModel.ADotShape, renderingModel.A1DotShape, renderingModel.BDotShape, renderingModel.CDotShape, renderingModel.C1DotShape })
        {
            dot.Argb = drawing.RewardColor;
        }
    }

    /// <summary>
    /// The top and bottom points of a saved drawing are restored from its distances on the main thread; until then
    /// its lines lie on the entry and it is not drawn.
    /// </summary>
    private void PlaceFromPoints(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward drawing,
        IUIThreadTransformationsProvider transformationsProvider)
    {
        var a1 = transformationsProvider.GetPixelCoordinates(drawing.BPoint);
        double Y(IPoint point) => point.Price is { } price ? transformationsProvider.GetPixelByPrice(price) : a1.Y;
        var right = drawing.DPoint.DateTime is not null ? transformationsProvider.GetPixelCoordinates(drawing.DPoint).X : a1.X;

        _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, new PixelCoordinates(a1.X, Y(drawing.APoint)), a1,
            new PixelCoordinates(a1.X, Y(drawing.CPoint)), new PixelCoordinates(right, a1.Y));
        renderingModel.IsReadyForRendering = drawing.APoint.Price is not null && drawing.CPoint.Price is not null;
    }

    private void MoveBy(IRiskRewardRenderingModel renderingModel, PixelDelta delta) =>
        _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, renderingModel.ADotShape.PixelCoordinates + delta,
            renderingModel.A1DotShape.PixelCoordinates + delta, renderingModel.BDotShape.PixelCoordinates + delta,
            renderingModel.C1DotShape.PixelCoordinates + delta);

    /// <summary>
    /// The moving line goes to the nearer of the lines of the two valid sizes around it and the model takes that size.
    /// </summary>
    private void MoveToValidSize(IRiskRewardRenderingModel renderingModel)
    {
        var (currentY, nextY, sizeForCurrentY, sizeForNextY) = renderingModel.ValidSizeYCoordinates;
        var a = renderingModel.ADotShape.PixelCoordinates;
        var a1 = renderingModel.A1DotShape.PixelCoordinates;
        var b = renderingModel.BDotShape.PixelCoordinates;
        var c1 = renderingModel.C1DotShape.PixelCoordinates;
        var movingY = renderingModel.InvalidSizeMovingLineType switch
        {
            RiskRewardMovingLineType.TopLineMoving => a.Y,
            RiskRewardMovingLineType.BottomLineMoving => b.Y,
            _ => a1.Y
        };
        var isCurrentNearer = Math.Abs(movingY - currentY) <= Math.Abs(movingY - nextY);
        var validY = isCurrentNearer ? currentY : nextY;
        renderingModel.Size = isCurrentNearer ? sizeForCurrentY : sizeForNextY;

        switch (renderingModel.InvalidSizeMovingLineType)
        {
            case RiskRewardMovingLineType.TopLineMoving:
                a = new PixelCoordinates(a.X, validY);
                break;
            case RiskRewardMovingLineType.BottomLineMoving:
                b = new PixelCoordinates(b.X, validY);
                break;
            default:
                (a1, c1) = (new PixelCoordinates(a1.X, validY), new PixelCoordinates(c1.X, validY));
                break;
        }

        _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, a, a1, b, c1);
    }

    /// <summary>
    /// The bubbles take copies of the calculated sections (the service hands back the same ones on every call):
    /// the reward's title, pips, money, share and the ratio; the risk's and the size. Nothing without a symbol.
    /// </summary>
    private RiskRewardCalculatedParameters? Calculate(IRiskRewardRenderingModel renderingModel, IUIThreadRiskReward drawing,
        IUIThreadTransformationsProvider transformationsProvider)
    {
        if (renderingModel.ChartSymbolWrapper.UIThreadSymbol is not { } symbol)
            return null;

        var service = GetCalculationParametersService(transformationsProvider);
        service.SetMinValidStepInPixels(renderingModel, transformationsProvider, symbol);
        var parameters = service.GetCalculatedParameters(renderingModel, drawing, transformationsProvider, symbol, ModeSizeCalculation.DoNothing);
        renderingModel.RewardBubbleShape.Sections = Copy(parameters.RewardTitleSection, parameters.RewardPipsSection,
            parameters.RewardValueSection, parameters.RewardPercentageSection, parameters.RatioSection);
        renderingModel.RiskBubbleShape.Sections = Copy(parameters.RiskTitleSection, parameters.RiskPipsSection,
            parameters.RiskValueSection, parameters.RiskPercentageSection, parameters.SizeSection);
        return parameters;
    }

    private static IBubbleSection[] Copy(params BubbleSection[] sections) => sections
        .Where(section => section.Text.Length > 0 || section.Image != ShapeInterIcons.Invalid)
        .Select(section => (IBubbleSection)new BubbleSection(section.Text, section.Image, section.ImageFirst))
        .ToArray();

    private static void SetPoint(IPoint target, IPoint source)
    {
        target.Price = source.Price;
        target.DateTime = source.DateTime;
    }
}
