/*
 * Builds the editable settings rows for a beam drawing: a header and a date-time and price
 * parameter for the start point, then the same three for the end point. Each parameter gets a
 * getter that reads the live point and a setter that writes the point and then calls
 * RaisePointsUpdatedFromMainThread.
 */
using Core.Container;
using Mobile.Domain.Drawings.Beam;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IBeamParametersFactory))]
    public class BeamParametersFactory : IBeamParametersFactory
    {
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;

        public BeamParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        }

        /// <summary>
        /// This is an iterator, so nothing is created until the caller enumerates it. Each
        /// enumeration asks the factory for six new view models in a fixed order: header A, A date,
        /// A price, header B, B date, B price.
        /// </summary>
        public IEnumerable<INamedParameterViewModel> CreateParameters(IMainThreadBeam mainThreadBeam)
        {
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinate_A);
            yield return _drawingParameterViewModelFactory.CreateDateTimeParameter(
                mainThreadBeam,
                () => mainThreadBeam.StartPoint.DateTime,
                value =>
                {
                    mainThreadBeam.StartPoint.DateTime = value;
                    // Raised after the write, so whoever handles the update sees the new value
                    // already stored on the point.
                    mainThreadBeam.RaisePointsUpdatedFromMainThread();
                });
            yield return _drawingParameterViewModelFactory.CreatePriceParameter(
                mainThreadBeam,
                () => mainThreadBeam.StartPoint.Price,
                value =>
                {
                    mainThreadBeam.StartPoint.Price = value;
                    mainThreadBeam.RaisePointsUpdatedFromMainThread();
                });
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinate_B);
            yield return _drawingParameterViewModelFactory.CreateDateTimeParameter(
                mainThreadBeam,
                () => mainThreadBeam.EndPoint.DateTime,
                value =>
                {
                    mainThreadBeam.EndPoint.DateTime = value;
                    mainThreadBeam.RaisePointsUpdatedFromMainThread();
                });
            yield return _drawingParameterViewModelFactory.CreatePriceParameter(
                mainThreadBeam,
                () => mainThreadBeam.EndPoint.Price,
                value =>
                {
                    mainThreadBeam.EndPoint.Price = value;
                    mainThreadBeam.RaisePointsUpdatedFromMainThread();
                });
        }
    }
}
