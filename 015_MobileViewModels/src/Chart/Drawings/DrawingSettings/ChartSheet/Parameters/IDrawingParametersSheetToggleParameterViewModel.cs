namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An on/off entry of the drawing parameters sheet (bold, italic and the like); its look follows
    /// ParameterChecked.
    /// </summary>
    public interface IDrawingParametersSheetToggleParameterViewModel : IDrawingParametersSheetParameterViewModel
    {
        bool ParameterChecked { get; }
    }
}
