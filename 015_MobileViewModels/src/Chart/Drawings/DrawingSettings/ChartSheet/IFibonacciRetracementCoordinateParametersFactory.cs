/*
 * Contract for building the parameters sheet entries of a Fibonacci retracement from its
 * main-thread drawing.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    public interface IFibonacciRetracementCoordinateParametersFactory
    {
        /// <summary>
        /// Returns the entries as an array for the sheet to show in order.
        /// </summary>
        IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciRetracement mainThreadFibonacciRetracement);
    }
}
