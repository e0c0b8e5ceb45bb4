using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// A colour entry of the drawing parameters sheet; its icon is tinted with Argb.
    /// </summary>
    public interface IDrawingParametersSheetColorParameterViewModel : IDrawingParametersSheetParameterViewModel
    {
        Argb Argb { get; }
    }
}
