/*
 * Builds the two coordinate entries of the settings sheet for a Fibonacci fan: a start point with
 * the CoordinateA icon and an end point with CoordinateB. Each entry holds a delegate that makes a
 * date/time editor and a price editor. Their getters read the fan's point when called, and their
 * setters write the point and then call RaisePointsUpdatedFromMainThread. Selection values wrap
 * BeamSelectedShape members in SelectedFibonacciFan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// Keeps no per-call state, only two readonly dependencies, so a single shared instance is
    /// enough.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IFibonacciFanCoordinateParametersFactory))]
    public sealed class FibonacciFanCoordinateParametersFactory : IFibonacciFanCoordinateParametersFactory
    {
        /// <summary>
        /// Creates the editor view models used inside each entry.
        /// </summary>
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
        /// <summary>
        /// Passed straight to each entry.
        /// </summary>
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public FibonacciFanCoordinateParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        /// <summary>
        /// Materialises the iterator once, so the two entries are constructed a single time per
        /// call instead of on each enumeration.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciFan mainThreadFibonacciFan)
        {
            return CreateEnumerable(mainThreadFibonacciFan).ToArray();
        }

        private IEnumerable<IDrawingParametersSheetParameterViewModel> CreateEnumerable(IMainThreadFibonacciFan mainThreadFibonacciFan)
        {
            // Start point entry. Because the editors come from a delegate, they are recreated on
            // each invocation and always bind to the current StartPoint.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciFan>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciFan,
                        () => mainThreadFibonacciFan.StartPoint.DateTime,
                        value =>
                        {
                            // The assignment precedes the raise so any listener sees the updated
                            // time.
                            mainThreadFibonacciFan.StartPoint.DateTime = value;
                            mainThreadFibonacciFan.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciFan,
                        () => mainThreadFibonacciFan.StartPoint.Price,
                        value =>
                        {
                            // E.g. a typed price of 0.75 lands in StartPoint.Price before the
                            // update is raised.
                            mainThreadFibonacciFan.StartPoint.Price = value;
                            mainThreadFibonacciFan.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateA,
                new SelectedFibonacciFan(BeamSelectedShape.StartPoint),
                mainThreadFibonacciFan);
            // End point entry, parallel to the start entry but bound to EndPoint.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadFibonacciFan>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        mainThreadFibonacciFan,
                        () => mainThreadFibonacciFan.EndPoint.DateTime,
                        value =>
                        {
                            // Same write-then-raise order for the end point.
                            mainThreadFibonacciFan.EndPoint.DateTime = value;
                            mainThreadFibonacciFan.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        mainThreadFibonacciFan,
                        () => mainThreadFibonacciFan.EndPoint.Price,
                        value =>
                        {
                            mainThreadFibonacciFan.EndPoint.Price = value;
                            mainThreadFibonacciFan.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateB,
                new SelectedFibonacciFan(BeamSelectedShape.EndPoint),
                mainThreadFibonacciFan);
        }
    }
}
