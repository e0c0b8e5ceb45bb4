/*
 * Field-less marker record; every instance equals every other instance.
 */
namespace Mobile.Domain.Analytic.Events.Chart.Tutorial;

public sealed record ChartTutorialFinished: IAnalyticEvent;
