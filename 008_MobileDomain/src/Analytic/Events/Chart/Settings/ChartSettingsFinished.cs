/*
 * Stateless marker record; any two instances compare equal under record equality.
 */
namespace Mobile.Domain.Analytic.Events.Chart.Settings;

public sealed record ChartSettingsFinished: IAnalyticEvent;
