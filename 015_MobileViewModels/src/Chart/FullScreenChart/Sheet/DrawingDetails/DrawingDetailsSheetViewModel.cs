/*
 * Builds the entry list of the drawing details sheet for the drawing the base sheet finds
 * selected. CreateParameters first asks CreateCoordinateParameters for the entries that place or
 * shape the drawing. It then appends entries for each option interface the drawing implements, in
 * a fixed order: text, line colour, switches, magnet. Each entry receives a function rather than
 * finished view models, so its contained parameters come from the factories only when the entry
 * calls that function. The base sheet subscribes to every returned entry, joins its validating
 * children and disposes the entries when the selection changes.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Drawings.Text;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The details sheet of the selected drawing: the entries its type has, by the options the drawing implements. A
/// horizontal line's price, a beam's (trend line, ray, arrow line) points, a rectangle's and an ellipse's corner headers;
/// a text's words, size, bold, italic and its text, border and background colours; a line drawing's colour (its
/// opacity); its switches (extend to infinity, show angle, show prices); the magnet; the row of a
/// drawing's levels (a Fibonacci drawing's, a pitchfork's), which opens its levels page.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IDrawingDetailsSheetViewModel))]
public sealed class DrawingDetailsSheetViewModel : DrawingParametersSheetViewModelBase, IDrawingDetailsSheetViewModel
{
    private readonly IHorizontalLineParametersFactory _horizontalLineParametersFactory;
    private readonly IBeamParametersFactory _beamParametersFactory;
    private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public DrawingDetailsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext,
        IHorizontalLineParametersFactory horizontalLineParametersFactory, IBeamParametersFactory beamParametersFactory,
        IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IValidationAdapterFactory validationAdapterFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
        _horizontalLineParametersFactory = horizontalLineParametersFactory;
        _beamParametersFactory = beamParametersFactory;
        _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// Always returns at least one entry, because the magnet entry is added last for every drawing,
    /// so the base sheet always has a first entry to select once the drawing is found. A drawing
    /// that matches several of the checks below gets every matching group. For example, a drawing
    /// that is both IMainThreadText and IMainThreadDrawingWithLines lists the seven text entries
    /// and then a second colour entry for its lines.
    /// </summary>
    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing)
    {
        // The lambdas below capture this local and read the factory only when their entry calls
        // them.
        var factory = _drawingParameterViewModelFactory;
        // Materialised into a list so the option entries can be appended, and so Count tells
        // whether coordinate entries came first.
        var parameters = CreateCoordinateParameters(drawing).ToList();
        if (drawing is IMainThreadText text)
        {
            // isGroupStarter is true only when coordinate entries were listed. For a drawing that
            // CreateCoordinateParameters maps to no entries, Count is 0, and the text entry opens
            // the sheet without starting a group. The getter reads text.Text at each call rather
            // than copying it now.
            parameters.Add(new DrawingParametersSheetTextParameterViewModel(_mobileRelayCommandFactory, () => [factory.CreateTextParameter(text)],
                SheetDrawingParameterIcon.Text, text, () => text.Text, isGroupStarter: parameters.Count > 0));
            parameters.Add(new DrawingParametersSheetTextSizeParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateTextSizeRowParameter(text)], SheetDrawingParameterIcon.TextSize, text, () => text.TextSize));
            parameters.Add(new DrawingParametersSheetToggleParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateIsBoldRowParameter(text)], SheetDrawingParameterIcon.Bold, text, () => text.IsBold));
            parameters.Add(new DrawingParametersSheetToggleParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateIsItalicRowParameter(text)], SheetDrawingParameterIcon.Italic, text, () => text.IsItalic));
            // Always starts a group, since the four text entries above always precede it; the
            // border and background colour entries that follow join this group.
            parameters.Add(new DrawingParametersSheetColorParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateTextColorAndOpacityRowParameter(text)], SheetDrawingParameterIcon.Color, text, () => text.TextArgb,
                isGroupStarter: true));
            parameters.Add(new DrawingParametersSheetColorParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateTextBorderColorAndOpacityRowParameter(text)], SheetDrawingParameterIcon.BorderColor, text, () => text.BorderArgb));
            parameters.Add(new DrawingParametersSheetColorParameterViewModel(_mobileRelayCommandFactory,
                () => [factory.CreateTextBackgroundColorAndOpacityRowParameter(text)], SheetDrawingParameterIcon.BackgroundColor, text,
                () => text.BackgroundArgb));
        }

        if (drawing is IMainThreadDrawingWithLines withLines)
        {
            // Here Count covers the coordinate and text entries. A drawing with two corner entries
            // and no text arrives with Count 2, so its colour entry starts a group; a drawing with
            // neither gets a colour entry that does not. The opacity slider is the only contained
            // parameter.
            parameters.Add(new DrawingParametersSheetColorParameterViewModel(_mobileRelayCommandFactory, () => [factory.CreateOpacitySlider(withLines)],
                SheetDrawingParameterIcon.Color, withLines, () => withLines.Argb, isGroupStarter: parameters.Count > 0));
        }

        if (drawing is IDrawingWithExtendToInfinityOption or IDrawingWithShowAngleOption or IShowPrices)
        {
            // One entry holds all the switches, and the condition guarantees that CreateOptions
            // yields at least one. ToArray runs the iterator anew at each call, so every call
            // builds new parameter view models.
            parameters.Add(new DrawingParametersSheetParameterViewModel(_mobileRelayCommandFactory, () => CreateOptions(drawing).ToArray(),
                SheetDrawingParameterIcon.Options, drawing));
        }

        parameters.Add(new DrawingParametersSheetOriginalTintParameterViewModel(_mobileRelayCommandFactory,
            () => [factory.CreateMagnetTypeSelector(drawing)], SheetDrawingParameterIcon.Magnet, drawing));
        return parameters;
    }

    /// <summary>
    /// The arms are tested in order and the first match wins, so a drawing implementing more than
    /// one of these interfaces gets only the earliest arm's entries; any other drawing gets none
    /// here. The horizontal line, beam and levels arms give one entry marked isSingleParameter.
    /// Rectangles and ellipses give two entries, top-left then bottom-right, each with a header and
    /// a selection built for its own corner.
    /// </summary>
    private IEnumerable<IDrawingParametersSheetParameterViewModel> CreateCoordinateParameters(IMainThreadDrawing drawing) =>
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
                    () => [_drawingParameterViewModelFactory.CreateDrawingLevels(drawing)], SheetDrawingParameterIcon.Levels,
                    drawing.SelectedShape, drawing, isSingleParameter: true)
            ],
            IMainThreadRectangle rectangle =>
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadRectangle>(_mobileRelayCommandFactory,
                    () => [_drawingParameterViewModelFactory.CreateRectangleCoordinatesHeader(RectangleSelectedShape.SideTopLeft, rectangle)],
                    SheetDrawingParameterIcon.CoordinateRectangleTopLeft, new SelectedRectangle(RectangleSelectedShape.SideTopLeft), rectangle),
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadRectangle>(_mobileRelayCommandFactory,
                    () => [_drawingParameterViewModelFactory.CreateRectangleCoordinatesHeader(RectangleSelectedShape.SideBottomRight, rectangle)],
                    SheetDrawingParameterIcon.CoordinateRectangleBottomRight, new SelectedRectangle(RectangleSelectedShape.SideBottomRight), rectangle)
            ],
            IMainThreadEllipse ellipse =>
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadEllipse>(_mobileRelayCommandFactory,
                    () => [_drawingParameterViewModelFactory.CreateEllipseCoordinatesHeader(RectangleSelectedShape.SideTopLeft, ellipse)],
                    SheetDrawingParameterIcon.CoordinateRectangleTopLeft, new SelectedEllipse(RectangleSelectedShape.SideTopLeft), ellipse),
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadEllipse>(_mobileRelayCommandFactory,
                    () => [_drawingParameterViewModelFactory.CreateEllipseCoordinatesHeader(RectangleSelectedShape.SideBottomRight, ellipse)],
                    SheetDrawingParameterIcon.CoordinateRectangleBottomRight, new SelectedEllipse(RectangleSelectedShape.SideBottomRight), ellipse)
            ],
            _ => []
        };

    /// <summary>
    /// Yields, in this order, the extend-to-infinity, show-angle and show-prices parameters for the
    /// interfaces the drawing implements. A drawing with only IShowPrices yields one parameter.
    /// Being an iterator, it builds nothing until the caller enumerates it.
    /// </summary>
    private IEnumerable<IParameterViewModel> CreateOptions(IMainThreadDrawing drawing)
    {
        if (drawing is IDrawingWithExtendToInfinityOption withExtendToInfinity)
        {
            yield return _drawingParameterViewModelFactory.CreateExtendToInfinity(withExtendToInfinity);
        }

        if (drawing is IDrawingWithShowAngleOption withShowAngle)
        {
            yield return _drawingParameterViewModelFactory.CreateShowAngle(withShowAngle);
        }

        if (drawing is IShowPrices withShowPrices)
        {
            yield return _drawingParameterViewModelFactory.CreateShowPricesParameter(withShowPrices);
        }
    }
}
