using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The details sheet of the selected drawing: an entry with a horizontal line's parameters (its price), or with a
/// beam's (trend line, ray, arrow line: its points), or the row of a drawing's levels (a Fibonacci drawing's, a
/// pitchfork's), which opens its levels page; other drawings list none here.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IDrawingDetailsSheetViewModel))]
public sealed class DrawingDetailsSheetViewModel : DrawingParametersSheetViewModelBase, IDrawingDetailsSheetViewModel
{
    private readonly IHorizontalLineParametersFactory _horizontalLineParametersFactory;
    private readonly IBeamParametersFactory _beamParametersFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;

    public DrawingDetailsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext,
        IHorizontalLineParametersFactory horizontalLineParametersFactory, IBeamParametersFactory beamParametersFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IValidationAdapterFactory validationAdapterFactory,
        IDrawingParameterViewModelFactory drawingParameterViewModelFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
        _horizontalLineParametersFactory = horizontalLineParametersFactory;
        _beamParametersFactory = beamParametersFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
    }

    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing) =>
        drawing switch
        {
            IHorizontalLine horizontalLine =>
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadDrawing>(_mobileRelayCommandFactory,
                    () => _horizontalLineParametersFactory.CreateParameters(horizontalLine).ToArray(), SheetDrawingParameterIcon.CoordinateA,
                    new SelectedHorizontalLine(), drawing, isSingleParameter: true)
            ],
            IMainThreadBeam beam =>
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadBeam>(_mobileRelayCommandFactory,
                    () => _beamParametersFactory.CreateParameters(beam).ToArray(), SheetDrawingParameterIcon.CoordinateA,
                    new SelectedBeam(BeamSelectedShape.Frame), beam, isSingleParameter: true)
            ],
            // The drawing's selected shape stays as it is.
            IDrawingWithLevels or IMainThreadFibonacciFan =>
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadDrawing>(_mobileRelayCommandFactory,
                    () => [_drawingParameterViewModelFactory.CreateDrawingLevels(drawing)], SheetDrawingParameterIcon.CoordinateA,
                    drawing.SelectedShape, drawing, isSingleParameter: true)
            ],
            _ => []
        };
}
