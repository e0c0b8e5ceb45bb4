using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Order settings sheet of the selected risk/reward drawing. Its errors take part in the chart
/// sheet's validation; Initialize is called once, after construction.
/// </summary>
public interface IOrderSettingsSheetViewModel : IViewModelWithValidation, IDrawingParametersSheetViewModel
{
    void Initialize();
}
