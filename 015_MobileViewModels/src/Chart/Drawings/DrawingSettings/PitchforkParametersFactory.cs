/*
 * Builds the settings rows for a three-point pitchfork: for each of points A, B and C, a header,
 * then a date-time row and a price row. Every setter writes one field on its point and then raises
 * the main-thread points-updated event. That lets rows subscribed to the drawing, such as price
 * rows, refresh. Rows are produced lazily in A, B, C order, with the header first in each group.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    [Export(InstanceKind.Single, typeof(IPitchforkParametersFactory))]
    public class PitchforkParametersFactory : IPitchforkParametersFactory
    {
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;

        public PitchforkParametersFactory(IDrawingParameterViewModelFactory drawingParameterViewModelFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        }

        /// <summary>
        /// A full enumeration yields nine rows: three headers and six editable rows. Each
        /// enumeration creates them anew.
        /// </summary>
        public IEnumerable<IParameterViewModel> CreateParameters(IMainThreadPitchfork mainThreadPitchfork)
        {
            // point A
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinate_A);

            // The getter reads PointA from the drawing on every call instead of capturing the
            // point once, so it always sees the drawing's current point object.
            yield return _drawingParameterViewModelFactory.CreateDateTimeParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointA.DateTime,
                value =>
                {
                    mainThreadPitchfork.PointA.DateTime = value;
                    // The event is raised after the write, so listeners that re-read the point see
                    // the new value.
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });

            yield return _drawingParameterViewModelFactory.CreatePriceParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointA.Price,
                value =>
                {
                    mainThreadPitchfork.PointA.Price = value;
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });

            // point B
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinate_B);

            yield return _drawingParameterViewModelFactory.CreateDateTimeParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointB.DateTime,
                value =>
                {
                    mainThreadPitchfork.PointB.DateTime = value;
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });

            yield return _drawingParameterViewModelFactory.CreatePriceParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointB.Price,
                value =>
                {
                    mainThreadPitchfork.PointB.Price = value;
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });

            // point C
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinate_C);
            yield return _drawingParameterViewModelFactory.CreateDateTimeParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointC.DateTime,
                value =>
                {
                    mainThreadPitchfork.PointC.DateTime = value;
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });

            yield return _drawingParameterViewModelFactory.CreatePriceParameter(mainThreadPitchfork,
                () => mainThreadPitchfork.PointC.Price,
                value =>
                {
                    mainThreadPitchfork.PointC.Price = value;
                    mainThreadPitchfork.RaisePointsUpdatedFromMainThread();
                });
        }
    }
}
