/*
 * Builds the settings rows for a horizontal line drawing: a coordinates header, then one price
 * row. The price row's getter reads the line's Price. Its setter writes the new price back and
 * raises the main-thread points-updated notification, so views subscribed to the drawing refresh.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    [Export(InstanceKind.Single, typeof(IHorizontalLineParametersFactory))]
    public class HorizontalLineParametersFactory : IHorizontalLineParametersFactory
    {
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;

        public HorizontalLineParametersFactory(IDrawingParameterViewModelFactory drawingParameterViewModelFactory) =>
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;

        /// <summary>
        /// The rows are produced lazily through yield, so nothing is created until the caller
        /// enumerates. Each enumeration builds new view models bound to the same drawing.
        /// </summary>
        public IEnumerable<INamedParameterViewModel> CreateParameters(IHorizontalLine drawing)
        {
            yield return _drawingParameterViewModelFactory.CreateHeader(MobileStrings.Coordinates);

            yield return _drawingParameterViewModelFactory.CreatePriceParameter(drawing,
                () => drawing.Price,
                value =>
                {
                    drawing.Price = value;
                    drawing.RaisePointsUpdatedFromMainThread();
                });
        }
    }
}
