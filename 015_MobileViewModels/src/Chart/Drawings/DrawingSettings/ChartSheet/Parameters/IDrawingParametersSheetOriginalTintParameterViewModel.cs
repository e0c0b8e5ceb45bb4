namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An entry of the drawing parameters sheet whose icon keeps its own colours.
    /// </summary>
    public interface IDrawingParametersSheetOriginalTintParameterViewModel : IDrawingParametersSheetParameterViewModel
    {
    }
}
