/*
 * Records how the chart tutorial was skipped; the single ChartTutorialSkippedMethod field is set
 * once in the constructor and is the only value compared by record equality.
 */
namespace Mobile.Domain.Analytic.Events.Chart.Tutorial;

public sealed record ChartTutorialSkipped: IAnalyticEvent
{
    private readonly ChartTutorialSkippedMethod chartTutorialSkippedMethod;
    
    public ChartTutorialSkipped(ChartTutorialSkippedMethod chartTutorialSkippedMethod)
    {
        this.chartTutorialSkippedMethod = chartTutorialSkippedMethod;
    }
    
    public ChartTutorialSkippedMethod ChartTutorialSkippedMethod => this.chartTutorialSkippedMethod;
}
