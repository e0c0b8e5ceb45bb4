/*
 * Supplies the drawing-specific part of a parameters sheet. The base class receives the chart
 * context, drawing repository and validation factory. This class adds only the CreateParameters
 * override, which picks one of five coordinate factories by the drawing's runtime type.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The coordinates sheet of the selected drawing: the coordinate entries of the drawings that have a coordinate
/// parameters factory (equidistant channel and the Fibonacci arc, expansion, fan and retracement); other drawings list none.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IDrawingCoordinatesSheetViewModel))]
public sealed class DrawingCoordinatesSheetViewModel : DrawingParametersSheetViewModelBase, IDrawingCoordinatesSheetViewModel
{
    /// <summary>
    /// One factory per supported drawing interface; each is used only for drawings that match that
    /// interface in CreateParameters.
    /// </summary>
    private readonly IEquidistantPriceChannelCoordinateParametersFactory _equidistantPriceChannelFactory;
    private readonly IFibonacciArcCoordinateParametersFactory _fibonacciArcFactory;
    private readonly IFibonacciExpansionCoordinateParametersFactory _fibonacciExpansionFactory;
    private readonly IFibonacciFanCoordinateParametersFactory _fibonacciFanFactory;
    private readonly IFibonacciRetracementCoordinateParametersFactory _fibonacciRetracementFactory;

    /// <summary>
    /// The validation adapter factory goes straight to the base and is not kept here.
    /// </summary>
    public DrawingCoordinatesSheetViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IEquidistantPriceChannelCoordinateParametersFactory equidistantPriceChannelFactory,
        IFibonacciArcCoordinateParametersFactory fibonacciArcFactory,
        IFibonacciExpansionCoordinateParametersFactory fibonacciExpansionFactory,
        IFibonacciFanCoordinateParametersFactory fibonacciFanFactory,
        IFibonacciRetracementCoordinateParametersFactory fibonacciRetracementFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
        _equidistantPriceChannelFactory = equidistantPriceChannelFactory;
        _fibonacciArcFactory = fibonacciArcFactory;
        _fibonacciExpansionFactory = fibonacciExpansionFactory;
        _fibonacciFanFactory = fibonacciFanFactory;
        _fibonacciRetracementFactory = fibonacciRetracementFactory;
    }

    /// <summary>
    /// Arms are tested from top to bottom against the drawing's runtime interfaces, so a drawing
    /// implementing more than one of them gets the first matching factory. For example, a channel
    /// that also implemented the arc interface would get channel parameters. Any other drawing,
    /// including null, reaches the discard arm and gets an empty collection, so the sheet lists no
    /// coordinates instead of failing. Supporting another drawing type needs a factory field, a
    /// constructor parameter and an arm here.
    /// </summary>
    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing) =>
        drawing switch
        {
            IMainThreadEquidistantPriceChannel channel => _equidistantPriceChannelFactory.CreateParameters(channel),
            IMainThreadFibonacciArc arc => _fibonacciArcFactory.CreateParameters(arc),
            IMainThreadFibonacciExpansion expansion => _fibonacciExpansionFactory.CreateParameters(expansion),
            IMainThreadFibonacciFan fan => _fibonacciFanFactory.CreateParameters(fan),
            IMainThreadFibonacciRetracement retracement => _fibonacciRetracementFactory.CreateParameters(retracement),
            _ => []
        };
}
