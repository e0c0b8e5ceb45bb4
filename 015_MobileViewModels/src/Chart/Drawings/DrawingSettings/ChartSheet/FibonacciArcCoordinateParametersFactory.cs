/*
 * Builds the two coordinate entries of the settings sheet for a Fibonacci arc, one for the start
 * point and one for the end point. Each entry holds a delegate that creates a date/time editor and
 * a price editor bound to that point of the arc passed in. Every setter writes the point and then
 * calls RaisePointsUpdatedFromMainThread. The selection values use BeamSelectedShape members
 * wrapped in SelectedFibonacciArc, not an enum specific to the arc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// Only readonly constructor-set fields exist, so a shared instance holds no per-call state.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IFibonacciArcCoordinateParametersFactory))]
    public sealed class FibonacciArcCoordinateParametersFactory : IFibonacciArcCoordinateParametersFactory
    {
        /// <summary>
        /// Creates the date/time and price editors for each coordinate entry.
        /// </summary>
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
        /// <summary>
        /// Given to each entry as is; not used directly here.
        /// </summary>
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public FibonacciArcCoordinateParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        /// <summary>
        /// ToArray enumerates the iterator to completion, so both entries are created once and the
        /// caller gets a fixed two-element array.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciArc mainThreadFibonacciArc)
        {
            return CreateEnumerable(mainThreadFibonacciArc).ToArray();
        }

        private IEnumerable<IDrawingParametersSheetParameterViewModel> CreateEnumerable(IMainThreadFibonacciArc mainThreadFibonacciArc)
        {
            // The editors are built inside a delegate, so a new pair is made on each invocation,
            // and the getters read StartPoint at that moment rather than a value captured here.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciArc>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciArc,
                        () => mainThreadFibonacciArc.StartPoint.DateTime,
                        value =>
                        {
                            // The write must precede the raise so that listeners reading the point
                            // see the new value.
                            mainThreadFibonacciArc.StartPoint.DateTime = value;
                            mainThreadFibonacciArc.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciArc,
                        () => mainThreadFibonacciArc.StartPoint.Price,
                        value =>
                        {
                            // For example, an entered price of 1.5 is in StartPoint.Price before
                            // RaisePointsUpdatedFromMainThread runs.
                            mainThreadFibonacciArc.StartPoint.Price = value;
                            mainThreadFibonacciArc.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateA,
                new SelectedFibonacciArc(BeamSelectedShape.StartPoint),
                mainThreadFibonacciArc);
            // Same layout as the first entry, bound to EndPoint with the CoordinateB icon and the
            // EndPoint selection.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciArc>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciArc,
                        () => mainThreadFibonacciArc.EndPoint.DateTime,
                        value =>
                        {
                            // Same write-then-raise order as the start point.
                            mainThreadFibonacciArc.EndPoint.DateTime = value;
                            mainThreadFibonacciArc.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciArc,
                        () => mainThreadFibonacciArc.EndPoint.Price,
                        value =>
                        {
                            mainThreadFibonacciArc.EndPoint.Price = value;
                            mainThreadFibonacciArc.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateB,
                new SelectedFibonacciArc(BeamSelectedShape.EndPoint),
                mainThreadFibonacciArc);
        }
    }
}
