/*
 * Contract for building the parameters sheet entries of a Fibonacci expansion from its main-thread
 * drawing.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    public interface IFibonacciExpansionCoordinateParametersFactory
    {
        /// <summary>
        /// Returns the entries as an array for the sheet to show.
        /// </summary>
        IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciExpansion mainThreadFibonacciExpansion);
    }
}
