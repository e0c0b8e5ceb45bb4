/*
 * Copy picks the drawing info (risk/reward needs direction and size, other types only their type)
 * and gets empty JSON from IDrawingJsonFactory. IDrawingFactory then wraps that JSON in a drawing
 * object. CopySettings, and CopyPoints when asked, assign every value through matching capability
 * interfaces on the original and the wrapper. Only the JSON is returned; the wrapper is discarded.
 */
using Core.Container;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Drawings.VerticalLine;

namespace Mobile.Domain.Drawings;

/// <summary>
/// Copies a drawing (saved or still being placed) into new drawing JSON: new JSON of the drawing's type is made,
/// wrapped in a saved drawing, and the original's settings (and points) are set on it, which writes them into the JSON.
/// </summary>
[Export(InstanceKind.Single, typeof(ICopyDrawingSettingsService))]
public sealed class CopyDrawingSettingsService : ICopyDrawingSettingsService
{
    /// <summary>
    /// Builds the drawing object around the new JSON, so values can be set through the drawing
    /// interfaces instead of through raw JSON fields.
    /// </summary>
    private readonly IDrawingFactory _drawingFactory;
    /// <summary>
    /// Builds empty JSON of a given drawing type for a symbol.
    /// </summary>
    private readonly IDrawingJsonFactory _drawingJsonFactory;

    public CopyDrawingSettingsService(IDrawingJsonFactory drawingJsonFactory, IDrawingFactory drawingFactory)
    {
        _drawingJsonFactory = drawingJsonFactory;
        _drawingFactory = drawingFactory;
    }

    /// <summary>
    /// The copy gets a new id.
    /// </summary>
    public DrawingBaseJson CopySettings(IMainThreadDrawing originalMainThreadDrawing) =>
        Copy(originalMainThreadDrawing, false);

    /// <summary>
    /// The copy keeps the original's id (a prototype becomes the saved drawing under its id).
    /// </summary>
    public DrawingBaseJson CopySettingsAndPoints(IMainThreadDrawing originalMainThreadDrawing)
    {
        // Copy leaves whatever id the JSON factory assigned; it is overwritten next, and Data is
        // created first if the factory left it null.
        var json = Copy(originalMainThreadDrawing, true);
        (json.Data ??= new DrawingDataJson()).DrawingId = originalMainThreadDrawing.InstanceId;
        return json;
    }

    private DrawingBaseJson Copy(IMainThreadDrawing original, bool withPoints)
    {
        // Risk/reward JSON needs direction and size at creation; every other drawing is created
        // from its type alone.
        DrawingInfoBase drawingInfo = original is IMainThreadRiskRewardDrawing riskReward
            ? new DrawingInfoRiskReward(riskReward.OrderDirection, riskReward.Size)
            : new DrawingInfoGeneral(original.DrawingType);
        var json = _drawingJsonFactory.Create(original.SymbolName, drawingInfo);
        // The wrapper exists only to write into json and is not kept after this method.
        var copy = _drawingFactory.Create(json, null);

        // Settings are always copied; points only on the CopySettingsAndPoints path.
        CopySettings(original, copy);
        if (withPoints)
        {
            CopyPoints(original, copy);
        }

        // The JSON, not the wrapper, is returned; every assignment above has already been stored
        // in it.
        return json;
    }

    private static void CopySettings(IMainThreadDrawing original, IMainThreadDrawing copy)
    {
        // Each block below copies only when both drawings implement the same interface, so a
        // drawing type without that capability skips the block.
        copy.IsLocked = original.IsLocked;
        // Lock state and magnet mode belong to every drawing, so they are copied unconditionally.
        copy.MagnetType = original.MagnetType;

        if (original is IMainThreadDrawingWithOpacity withOpacity && copy is IMainThreadDrawingWithOpacity copyWithOpacity)
            copyWithOpacity.OpacityPercent = withOpacity.OpacityPercent;

        if (original is IMainThreadDrawingWithLines withLines && copy is IMainThreadDrawingWithLines copyWithLines)
        {
            copyWithLines.SetArgbIncludingLevels(withLines.Argb);
            copyWithLines.SetLineWidthIncludingLevels(withLines.LineWidth);
            copyWithLines.SetLineDashIncludingLevels(withLines.LineDash);
        }

        if (original is IMainThreadDrawingWithLinesAndFill withFill && copy is IMainThreadDrawingWithLinesAndFill copyWithFill)
        {
            // The fill colour also goes to the levels, while fill opacity is a single value.
            copyWithFill.SetFillArgbIncludingLevels(withFill.FillArgb);
            copyWithFill.FillOpacityPercent = withFill.FillOpacityPercent;
        }

        // Levels come after the line settings, which set every level's colour, width and dash.
        if (original is IDrawingWithLevels withLevels && copy is IDrawingWithLevels copyWithLevels)
        {
            // Levels are matched by index and the loop stops at the shorter array, so extra levels
            // on either side keep their values; for example, 9 original levels and 7 new ones copy
            // levels 0 to 6.
            for (var i = 0; i < withLevels.Levels.Length && i < copyWithLevels.Levels.Length; i++)
            {
                var level = withLevels.Levels[i];
                var copyLevel = copyWithLevels.Levels[i];
                copyLevel.IsDisplayed = level.IsDisplayed;
                copyLevel.Percentage = level.Percentage;
                copyLevel.Argb = level.Argb;
                copyLevel.LineWidth = level.LineWidth;
                copyLevel.LineDash = level.LineDash;
            }
        }

        // Extend, angle and price display flags are each copied only where both drawings offer
        // that option.
        if (original is IDrawingWithExtendToInfinityOption extendable && copy is IDrawingWithExtendToInfinityOption copyExtendable)
            copyExtendable.ExtendToInfinity = extendable.ExtendToInfinity;

        if (original is IDrawingWithShowAngleOption withAngle && copy is IDrawingWithShowAngleOption copyWithAngle)
            copyWithAngle.ShowAngle = withAngle.ShowAngle;

        if (original is IShowPrices showPrices && copy is IShowPrices copyShowPrices)
            copyShowPrices.ShowPrices = showPrices.ShowPrices;

        // Text settings include the box size in dp, so a copied label keeps its dimensions even
        // though CopyPoints copies only its top left point.
        if (original is IMainThreadText text && copy is IMainThreadText copyText)
        {
            copyText.Text = text.Text;
            copyText.TextSize = text.TextSize;
            copyText.IsBold = text.IsBold;
            copyText.IsItalic = text.IsItalic;
            copyText.WidthInDp = text.WidthInDp;
            copyText.HeightInDp = text.HeightInDp;
            copyText.TextArgb = text.TextArgb;
            copyText.TextColorOpacityPercent = text.TextColorOpacityPercent;
            copyText.BorderArgb = text.BorderArgb;
            copyText.BorderOpacityPercent = text.BorderOpacityPercent;
            copyText.BackgroundArgb = text.BackgroundArgb;
            copyText.BackgroundColorOpacityPercent = text.BackgroundColorOpacityPercent;
        }

        // Every risk/reward field is copied, including opacity, order type and range values, whose
        // setters on MainThreadRiskRewardDrawing store the value without raising any event.
        if (original is IMainThreadRiskRewardDrawing riskReward && copy is IMainThreadRiskRewardDrawing copyRiskReward)
        {
            copyRiskReward.OrderDirection = riskReward.OrderDirection;
            copyRiskReward.OrderType = riskReward.OrderType;
            copyRiskReward.CalculationMode = riskReward.CalculationMode;
            copyRiskReward.ProfitType = riskReward.ProfitType;
            copyRiskReward.Size = riskReward.Size;
            copyRiskReward.ProfitValue = riskReward.ProfitValue;
            copyRiskReward.RiskColor = riskReward.RiskColor;
            copyRiskReward.RiskOpacityPercent = riskReward.RiskOpacityPercent;
            copyRiskReward.RiskLineWidth = riskReward.RiskLineWidth;
            copyRiskReward.RiskLineDash = riskReward.RiskLineDash;
            copyRiskReward.RewardColor = riskReward.RewardColor;
            copyRiskReward.RewardOpacityPercent = riskReward.RewardOpacityPercent;
            copyRiskReward.RewardLineWidth = riskReward.RewardLineWidth;
            copyRiskReward.RewardLineDash = riskReward.RewardLineDash;
            copyRiskReward.IsFixedRatio = riskReward.IsFixedRatio;
            copyRiskReward.RatioValue = riskReward.RatioValue;
            copyRiskReward.IsMarketRange = riskReward.IsMarketRange;
            copyRiskReward.MarketRangeValue = riskReward.MarketRangeValue;
            copyRiskReward.LimitRangeValue = riskReward.LimitRangeValue;
        }
    }

    /// <summary>
    /// The first case whose original type matches and whose copy has the same type wins. If the
    /// copy's type differs, the guard fails and later cases are tried, and with no match no points
    /// are copied.
    /// </summary>
    private static void CopyPoints(IMainThreadDrawing original, IMainThreadDrawing copy)
    {
        switch (original)
        {
            // A horizontal line has only a price and a vertical line only a time, so each copies
            // one value.
            case IHorizontalLine line when copy is IHorizontalLine copyLine:
                copyLine.Price = line.Price;
                break;
            case IVerticalLine line when copy is IVerticalLine copyLine:
                copyLine.DateTime = line.DateTime;
                break;
            case IMainThreadBeam beam when copy is IMainThreadBeam copyBeam:
                CopyPoint(beam.StartPoint, copyBeam.StartPoint);
                CopyPoint(beam.EndPoint, copyBeam.EndPoint);
                break;
            case IMainThreadEquidistantPriceChannel channel when copy is IMainThreadEquidistantPriceChannel copyChannel:
                CopyPoint(channel.StartPoint, copyChannel.StartPoint);
                CopyPoint(channel.EndPoint, copyChannel.EndPoint);
                // The channel's width is a separate distance, not a third point.
                copyChannel.Distance = channel.Distance;
                break;
            case IMainThreadFibonacciRetracement fibonacci when copy is IMainThreadFibonacciRetracement copyFibonacci:
                CopyPoint(fibonacci.StartPoint, copyFibonacci.StartPoint);
                CopyPoint(fibonacci.EndPoint, copyFibonacci.EndPoint);
                break;
            case IMainThreadFibonacciTimezones fibonacci when copy is IMainThreadFibonacciTimezones copyFibonacci:
                CopyPoint(fibonacci.StartPoint, copyFibonacci.StartPoint);
                CopyPoint(fibonacci.EndPoint, copyFibonacci.EndPoint);
                break;
            case IMainThreadFibonacciFan fibonacci when copy is IMainThreadFibonacciFan copyFibonacci:
                CopyPoint(fibonacci.StartPoint, copyFibonacci.StartPoint);
                CopyPoint(fibonacci.EndPoint, copyFibonacci.EndPoint);
                break;
            case IMainThreadFibonacciArc fibonacci when copy is IMainThreadFibonacciArc copyFibonacci:
                CopyPoint(fibonacci.StartPoint, copyFibonacci.StartPoint);
                CopyPoint(fibonacci.EndPoint, copyFibonacci.EndPoint);
                break;
            case IMainThreadFibonacciExpansion fibonacci when copy is IMainThreadFibonacciExpansion copyFibonacci:
                // Expansion, pitchfork and triangle each have three points, copied in the same
                // order.
                CopyPoint(fibonacci.APoint, copyFibonacci.APoint);
                CopyPoint(fibonacci.BPoint, copyFibonacci.BPoint);
                CopyPoint(fibonacci.CPoint, copyFibonacci.CPoint);
                break;
            case IMainThreadPitchfork pitchfork when copy is IMainThreadPitchfork copyPitchfork:
                CopyPoint(pitchfork.PointA, copyPitchfork.PointA);
                CopyPoint(pitchfork.PointB, copyPitchfork.PointB);
                CopyPoint(pitchfork.PointC, copyPitchfork.PointC);
                break;
            case IMainThreadTriangle triangle when copy is IMainThreadTriangle copyTriangle:
                CopyPoint(triangle.PointA, copyTriangle.PointA);
                CopyPoint(triangle.PointB, copyTriangle.PointB);
                CopyPoint(triangle.PointC, copyTriangle.PointC);
                break;
            case IMainThreadRectangle rectangle when copy is IMainThreadRectangle copyRectangle:
                CopyPoint(rectangle.TopLeftPoint, copyRectangle.TopLeftPoint);
                CopyPoint(rectangle.BottomRightPoint, copyRectangle.BottomRightPoint);
                break;
            case IMainThreadEllipse ellipse when copy is IMainThreadEllipse copyEllipse:
                CopyPoint(ellipse.TopLeftPoint, copyEllipse.TopLeftPoint);
                CopyPoint(ellipse.BottomRightPoint, copyEllipse.BottomRightPoint);
                break;
            case IMainThreadText text when copy is IMainThreadText copyText:
                // Only the anchor point is copied; the size comes from WidthInDp and HeightInDp in
                // CopySettings.
                CopyPoint(text.TopLeftPoint, copyText.TopLeftPoint);
                break;
            case IMainThreadRiskRewardDrawing riskReward when copy is IMainThreadRiskRewardDrawing copyRiskReward:
                // On MainThreadRiskRewardDrawing the top and bottom points are in-memory only, so
                // the copied JSON keeps the middle points and the two distances set below.
                CopyPoint(riskReward.TopLeftPoint, copyRiskReward.TopLeftPoint);
                CopyPoint(riskReward.MiddleLeftPoint, copyRiskReward.MiddleLeftPoint);
                CopyPoint(riskReward.BottomLeftPoint, copyRiskReward.BottomLeftPoint);
                CopyPoint(riskReward.MiddleRightPoint, copyRiskReward.MiddleRightPoint);
                copyRiskReward.RiskDistance = riskReward.RiskDistance;
                copyRiskReward.RewardDistance = riskReward.RewardDistance;
                break;
        }
    }

    /// <summary>
    /// Price and time are both copied, so the copy sits at exactly the same chart position.
    /// </summary>
    private static void CopyPoint(IPoint point, IPoint copyPoint)
    {
        copyPoint.Price = point.Price;
        copyPoint.DateTime = point.DateTime;
    }
}
