/*
 * Adds no state or behaviour of its own. Every argument goes straight to the base entry, so it
 * differs from a plain entry only by its class and interface, which is how views can tell it
 * apart.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An entry of the drawing parameters sheet whose icon keeps its own colours.
    /// </summary>
    public sealed class DrawingParametersSheetOriginalTintParameterViewModel : DrawingParametersSheetParameterViewModel, IDrawingParametersSheetOriginalTintParameterViewModel
    {
        /// <summary>
        /// The optional isGroupStarter defaults to false, as in the other sheet entries.
        /// </summary>
        public DrawingParametersSheetOriginalTintParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters, SheetDrawingParameterIcon icon, IMainThreadDrawing drawing, bool isGroupStarter = false)
            : base(mobileRelayCommandFactory, createParameters, icon, drawing, isGroupStarter)
        {
        }
    }
}
