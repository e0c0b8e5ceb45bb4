/*
 * Derives two summary values from a chart drawing's rendering model: a single display colour and a
 * pixel-space bounding box. Both public methods switch on the concrete rendering-model interface
 * with type patterns. The first matching arm wins, and any model type not listed throws
 * ArgumentOutOfRangeException. The colour comes from one chosen marker or shape of each drawing
 * kind, except risk/reward, which exposes its own dominant colour. Corners come from the pixel
 * coordinates of two, three or four anchor points through the private Min/Max helpers, while
 * vertical and horizontal lines report no box at all.
 */
namespace Mobile.ViewModels.Chart.Drawings;

public static class RenderingModelExtensions
{
    /// <summary>
    /// Returns true whenever the model's SelectedShape holds any value and false only when it is
    /// null; which shape is selected is not inspected.
    /// </summary>
    public static bool IsEntireModelSelected(this IRenderingModel self) => self.SelectedShape is not null;
    
    /// <summary>
    /// Takes the colour from one representative part of each drawing. For example, a Fibonacci
    /// retracement, arc, fan or timezones drawing reads the start marker of its pivot line, while a
    /// trend-line beam reads its line's end marker. Arms are tried top to bottom, so a model
    /// implementing two of these interfaces gets the colour of the earlier arm.
    /// </summary>
    public static Core.Tools.System.Argb GetColor(this IRenderingModel self) => 
        self switch
        {
            var it and DrawingModels.EquidistantPriceChannel.IEquidistantPriceChannelRenderingModel renderingModel => renderingModel.AdditionalLineModel.MiddleMarkerShape.Argb,
            var it and DrawingModels.FibonacciRetracement.IFibonacciRetracementRenderingModel renderingModel => renderingModel.PivotLineModel.StartMarkerShape.Argb,
            var it and DrawingModels.FibonacciExpansion.IFibonacciExpansionRenderingModel renderingModel => renderingModel.FrameShape.Argb,
            var it and DrawingModels.HorizontalLine.IHorizontalLineRenderingModel renderingModel => renderingModel.CentralDot.Argb,
            var it and DrawingModels.Text.ITextRenderingModel renderingModel => renderingModel.ADotShape.Argb,
            var it and DrawingModels.Rectangle.IRectangleRenderingModel renderingModel => renderingModel.ADotShape.Argb,
            var it and DrawingModels.Ellipse.IEllipseRenderingModel renderingModel => renderingModel.ADotShape.Argb,
            var it and DrawingModels.TrendLines.IBeamRenderingModel renderingModel => renderingModel.LineModel.EndMarkerShape.Argb,
            var it and DrawingModels.VerticalLine.IVerticalLineRenderingModel renderingModel => renderingModel.CentralDot.Argb,
            var it and DrawingModels.Triangle.ITriangleRenderingModel renderingModel => renderingModel.DotAShape.Argb,
            var it and DrawingModels.Pitchfork.IPitchforkRenderingModel renderingModel => renderingModel.ADotShape.Argb,
            var it and DrawingModels.FibonacciArc.IFibonacciArcRenderingModel renderingModel => renderingModel.PivotLineModel.StartMarkerShape.Argb,
            var it and DrawingModels.FibonacciFan.IFibonacciFanRenderingModel renderingModel => renderingModel.PivotLineModel.StartMarkerShape.Argb,
            var it and DrawingModels.FibonacciTimezones.IFibonacciTimezonesRenderingModel renderingModel => renderingModel.PivotLineModel.StartMarkerShape.Argb,
            var it and DrawingModels.RiskReward.IRiskRewardRenderingModel renderingModel => renderingModel.DominantColor,
            _ => throw new ArgumentOutOfRangeException(nameof(self))
        };
    
    /// <summary>
    /// Returns the box as (minimum X, maximum X, minimum Y, maximum Y) in pixel coordinates, not as
    /// two corner points. Vertical and horizontal lines yield four nulls, so callers must handle a
    /// box-less result; every other listed kind yields all four values.
    /// </summary>
    public static (double? X1, double? X2, double? Y1, double? Y2) GetCorners(this IRenderingModel self) => 
        self switch
        {
            var it and DrawingModels.EquidistantPriceChannel.IEquidistantPriceChannelRenderingModel renderingModel => CalculateCornerShapesForEquidistantPriceChannel(renderingModel),
            var it and DrawingModels.FibonacciRetracement.IFibonacciRetracementRenderingModel renderingModel => CalculateCorners(renderingModel.PivotLineModel.StartMarkerShape, renderingModel.PivotLineModel.EndMarkerShape),
            var it and DrawingModels.Text.ITextRenderingModel renderingModel => CalculateCorners(renderingModel.ADotShape, renderingModel.CDotShape),
            var it and DrawingModels.FibonacciExpansion.IFibonacciExpansionRenderingModel renderingModel => CalculateCorners(renderingModel.FrameShape.ADotShape, renderingModel.FrameShape.BDotShape, renderingModel.FrameShape.CDotShape),
            var it and DrawingModels.Rectangle.IRectangleRenderingModel renderingModel => CalculateCorners(renderingModel.ADotShape, renderingModel.CDotShape),
            var it and DrawingModels.Ellipse.IEllipseRenderingModel renderingModel => CalculateCorners(renderingModel.ADotShape, renderingModel.CDotShape),
            var it and DrawingModels.TrendLines.IBeamRenderingModel renderingModel => CalculateCorners(renderingModel.LineModel.StartMarkerShape, renderingModel.LineModel.EndMarkerShape),
            DrawingModels.VerticalLine.IVerticalLineRenderingModel => (null, null, null, null),
            DrawingModels.HorizontalLine.IHorizontalLineRenderingModel => (null, null, null, null),
            var it and DrawingModels.Triangle.ITriangleRenderingModel renderingModel => CalculateCorners(renderingModel.DotAShape, renderingModel.DotBShape, renderingModel.DotCShape),
            var it and DrawingModels.Pitchfork.IPitchforkRenderingModel renderingModel => CalculateCorners(renderingModel.ADotShape, renderingModel.BDotShape, renderingModel.CDotShape),
            var it and DrawingModels.FibonacciArc.IFibonacciArcRenderingModel renderingModel => CalculateCorners(renderingModel.PivotLineModel.StartMarkerShape, renderingModel.PivotLineModel.EndMarkerShape),
            var it and DrawingModels.FibonacciFan.IFibonacciFanRenderingModel renderingModel => CalculateCorners(renderingModel.PivotLineModel.StartMarkerShape, renderingModel.PivotLineModel.EndMarkerShape),
            var it and DrawingModels.FibonacciTimezones.IFibonacciTimezonesRenderingModel renderingModel => CalculateCorners(renderingModel.PivotLineModel.StartMarkerShape, renderingModel.PivotLineModel.EndMarkerShape),
            var it and DrawingModels.RiskReward.IRiskRewardRenderingModel renderingModel => CalculateCorners(renderingModel.ADotShape, renderingModel.CDotShape),
            _ => throw new ArgumentOutOfRangeException("Implement this method, please!")
        };

    /// <summary>
    /// Bounds the channel by four points: the start and end markers of the main line plus both ends
    /// of the additional line's segment. For example, points (0,10), (50,30), (60,80) and (5,60)
    /// give (0, 60, 10, 80).
    /// </summary>
    private static (double X1, double X2, double Y1, double Y2) CalculateCornerShapesForEquidistantPriceChannel(DrawingModels.EquidistantPriceChannel.IEquidistantPriceChannelRenderingModel equidistantPriceChannel)
    {
        var x1 = equidistantPriceChannel.MainThreePointsLineModel.StartMarkerShape.PixelCoordinates;
        var x2 = equidistantPriceChannel.MainThreePointsLineModel.EndMarkerShape.PixelCoordinates;
        var x3 = equidistantPriceChannel.AdditionalLineModel.LineShape.EndPixelCoordinates;
        var x4 = equidistantPriceChannel.AdditionalLineModel.LineShape.StartPixelCoordinates;

        return (Min(x1.X, x2.X, x3.X, x4.X),
                Max(x1.X, x2.X, x3.X, x4.X),
                Min(x1.Y, x2.Y, x3.Y, x4.Y),
                Max(x1.Y, x2.Y, x3.Y, x4.Y));
    }
    
    /// <summary>
    /// Nests Math.Min over four values, and Max below does the same with Math.Max. A NaN in any
    /// argument propagates to the result, because Math.Min and Math.Max return NaN when either
    /// operand is NaN.
    /// </summary>
    private static double Min(double a, double b, double c, double d) => Math.Min(Math.Min(Math.Min(a, b), c), d);
    
    private static double Max(double a, double b, double c, double d) => Math.Max(Math.Max(Math.Max(a, b), c), d);
    
    /// <summary>
    /// Two-point box: dots at (10,40) and (30,20) give X1 10, X2 30, Y1 20, Y2 40, so the result is
    /// the same whichever dot is passed first.
    /// </summary>
    private static (double X1, double X2, double Y1, double Y2) CalculateCorners(Shapes.IDotShape dotShape1, Shapes.IDotShape dotShape2)
    {
        var x1 = dotShape1.PixelCoordinates;
        var x2 = dotShape2.PixelCoordinates;

        return (Math.Min(x1.X, x2.X),
                Math.Max(x1.X, x2.X),
                Math.Min(x1.Y, x2.Y),
                Math.Max(x1.Y, x2.Y));
    }
    
    /// <summary>
    /// Three-point variant, used for the triangle, the pitchfork and the Fibonacci expansion frame;
    /// dots (5,5), (20,0) and (10,15) give (5, 20, 0, 15).
    /// </summary>
    private static (double X1, double X2, double Y1, double Y2) CalculateCorners(Shapes.IDotShape dotShape1, Shapes.IDotShape dotShape2, Shapes.IDotShape dotShape3)
    {
        var x1 = dotShape1.PixelCoordinates;
        var x2 = dotShape2.PixelCoordinates;
        var x3 = dotShape3.PixelCoordinates;
        
        return (Math.Min(Math.Min(x1.X, x2.X), x3.X),
                Math.Max(Math.Max(x1.X, x2.X), x3.X),
                Math.Min(Math.Min(x1.Y, x2.Y), x3.Y),
                Math.Max(Math.Max(x1.Y, x2.Y), x3.Y));
    }
}
