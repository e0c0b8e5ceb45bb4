/*
 * Builds the two coordinate entries of the settings sheet for a Fibonacci retracement, for its
 * start and end points. Each entry combines an icon, a SelectedFibonacciRetracement value wrapping
 * a BeamSelectedShape member, and a delegate that creates a date/time editor and a price editor.
 * The getters read the retracement's point on demand, and the setters assign the new value and
 * then call RaisePointsUpdatedFromMainThread. Every lambda captures the one retracement instance
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// Fields are readonly and set only in the constructor, so sharing one instance across calls
    /// carries no state between them.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IFibonacciRetracementCoordinateParametersFactory))]
    public sealed class FibonacciRetracementCoordinateParametersFactory : IFibonacciRetracementCoordinateParametersFactory
    {
        /// <summary>
        /// Provides the date/time and price editors for each point.
        /// </summary>
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
        /// <summary>
        /// Handed to each entry; never invoked here.
        /// </summary>
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public FibonacciRetracementCoordinateParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        /// <summary>
        /// ToArray forces the iterator to run fully once, giving the caller two entries that are
        /// not rebuilt when the array is enumerated again.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciRetracement mainThreadFibonacciRetracement)
        {
            return CreateEnumerable(mainThreadFibonacciRetracement).ToArray();
        }

        private IEnumerable<IDrawingParametersSheetParameterViewModel> CreateEnumerable(IMainThreadFibonacciRetracement mainThreadFibonacciRetracement)
        {
            // Start point entry; the editor array is created by invoking the delegate, freshly
            // each time, and the getters read StartPoint on each call.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciRetracement>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciRetracement,
                        () => mainThreadFibonacciRetracement.StartPoint.DateTime,
                        value =>
                        {
                            // Setting the value before raising ensures consumers of the update
                            // read the new time.
                            mainThreadFibonacciRetracement.StartPoint.DateTime = value;
                            mainThreadFibonacciRetracement.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciRetracement,
                        () => mainThreadFibonacciRetracement.StartPoint.Price,
                        value =>
                        {
                            // E.g. an entered price of 1.1 is already in StartPoint.Price when
                            // RaisePointsUpdatedFromMainThread runs.
                            mainThreadFibonacciRetracement.StartPoint.Price = value;
                            mainThreadFibonacciRetracement.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateA,
                new SelectedFibonacciRetracement(BeamSelectedShape.StartPoint),
                mainThreadFibonacciRetracement);
            // End point entry, matching the start entry but using EndPoint, CoordinateB and the
            // EndPoint selection.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciRetracement>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciRetracement,
                        () => mainThreadFibonacciRetracement.EndPoint.DateTime,
                        value =>
                        {
                            // Same write-then-raise order as for the start point.
                            mainThreadFibonacciRetracement.EndPoint.DateTime = value;
                            mainThreadFibonacciRetracement.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciRetracement,
                        () => mainThreadFibonacciRetracement.EndPoint.Price,
                        value =>
                        {
                            mainThreadFibonacciRetracement.EndPoint.Price = value;
                            mainThreadFibonacciRetracement.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateB,
                new SelectedFibonacciRetracement(BeamSelectedShape.EndPoint),
                mainThreadFibonacciRetracement);
        }
    }
}
