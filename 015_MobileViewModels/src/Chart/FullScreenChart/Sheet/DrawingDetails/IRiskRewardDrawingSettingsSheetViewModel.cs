namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Drawing settings sheet of the selected risk/reward drawing.
/// </summary>
public interface IRiskRewardDrawingSettingsSheetViewModel : IDrawingParametersSheetViewModel
{
}
