/*
 * Names the drawing groups; the drawings sheet has one Select command for each value.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public enum SelectedDrawingGroup
{
    Lines,
    PriceAdvisors,
    Figures,
    Fibonacci,
    Icons,
    RiskReward
}
