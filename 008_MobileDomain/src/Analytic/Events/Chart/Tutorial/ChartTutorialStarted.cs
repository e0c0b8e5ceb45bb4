/*
 * Records how the chart tutorial was started; its one ChartTutorialStartedMethod field is fixed at
 * construction and alone decides equality between two instances.
 */
namespace Mobile.Domain.Analytic.Events.Chart.Tutorial;

public sealed record ChartTutorialStarted: IAnalyticEvent
{
    private readonly ChartTutorialStartedMethod chartTutorialStartedMethod;
    
    public ChartTutorialStarted(ChartTutorialStartedMethod chartTutorialStartedMethod)
    {
        this.chartTutorialStartedMethod = chartTutorialStartedMethod;
    }
    
    public ChartTutorialStartedMethod ChartTutorialStartedMethod => this.chartTutorialStartedMethod;
}
