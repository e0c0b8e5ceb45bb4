/*
 * Navigation parameter that tells the add-indicator page whether it was opened from the
 * full-screen chart.
 */
namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public class AddIndicatorViewModelParameters
{
    public bool IsOpenedFromFullScreenChart { get; set; }
}
