/*
 * Builds the coordinate section of the settings sheet for a Fibonacci expansion, with one entry
 * for each of its three points A, B and C, in that order. Each entry pairs an icon (CoordinateA,
 * CoordinateB, CoordinateC) and a SelectedFibonacciExpansion value with a delegate that creates a
 * date/time editor and a price editor for that point. The getters read the point's current value.
 * The setters assign it and then call RaisePointsUpdatedFromMainThread on the expansion passed in.
 * Unlike the two-point factories, the array is written out directly with no iterator.
 */
using Core.Container;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// Holds only readonly dependencies assigned in the constructor, so one shared instance can
    /// serve every call without state leaking between them.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IFibonacciExpansionCoordinateParametersFactory))]
    public sealed class FibonacciExpansionCoordinateParametersFactory : IFibonacciExpansionCoordinateParametersFactory
    {
        /// <summary>
        /// Source of the date/time and price editors inside each entry.
        /// </summary>
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
        /// <summary>
        /// Forwarded to each entry; this class does not call it.
        /// </summary>
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public FibonacciExpansionCoordinateParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        /// <summary>
        /// Each call returns a new three-element array, and the array's order is the order of the
        /// entries: A, B, C.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciExpansion mainThreadFibonacciExpansion)
        {
            // A plain array initializer creates all three entries right away, with the same eager
            // result an iterator followed by ToArray would give.
            return new IDrawingParametersSheetParameterViewModel[]
            {
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciExpansion>(
                    _mobileRelayCommandFactory,
                    () => new INamedParameterViewModel[]
                    {
                        _drawingParameterViewModelFactory.CreateDateTimeParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.APoint.DateTime,
                            value =>
                            {
                                // Write first, then raise, so anything reacting to the update
                                // reads the new A time.
                                mainThreadFibonacciExpansion.APoint.DateTime = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            }),
                        _drawingParameterViewModelFactory.CreatePriceParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.APoint.Price,
                            value =>
                            {
                                // E.g. an entered price of 2.0 is stored in APoint.Price before
                                // the update call.
                                mainThreadFibonacciExpansion.APoint.Price = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            })
                    },
                    SheetDrawingParameterIcon.CoordinateA,
                    new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.A),
                    mainThreadFibonacciExpansion),
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciExpansion>(
                    _mobileRelayCommandFactory,
                    () => new INamedParameterViewModel[]
                    {
                        _drawingParameterViewModelFactory.CreateDateTimeParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.BPoint.DateTime,
                            value =>
                            {
                                // Same write-then-raise order for B.
                                mainThreadFibonacciExpansion.BPoint.DateTime = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            }),
                        _drawingParameterViewModelFactory.CreatePriceParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.BPoint.Price,
                            value =>
                            {
                                mainThreadFibonacciExpansion.BPoint.Price = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            })
                    },
                    SheetDrawingParameterIcon.CoordinateB,
                    new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.B),
                    mainThreadFibonacciExpansion),
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciExpansion>(
                    _mobileRelayCommandFactory,
                    () => new INamedParameterViewModel[]
                    {
                        _drawingParameterViewModelFactory.CreateDateTimeParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.CPoint.DateTime,
                            value =>
                            {
                                // Same ordering for C; the update call follows the assignment.
                                mainThreadFibonacciExpansion.CPoint.DateTime = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            }),
                        _drawingParameterViewModelFactory.CreatePriceParameter(
                            mainThreadFibonacciExpansion,
                            () => mainThreadFibonacciExpansion.CPoint.Price,
                            value =>
                            {
                                mainThreadFibonacciExpansion.CPoint.Price = value;
                                mainThreadFibonacciExpansion.RaisePointsUpdatedFromMainThread();
                            })
                    },
                    SheetDrawingParameterIcon.CoordinateC,
                    new SelectedFibonacciExpansion(FibonacciExpansionSelectedShape.C),
                    mainThreadFibonacciExpansion)
            };
        }
    }
}
