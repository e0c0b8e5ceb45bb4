/*
 * Stateless marker record; any two instances compare equal under record equality.
 */
namespace Mobile.Domain.Analytic.Events.Chart;

public sealed record ChartDragtBottomSheetStarted: IAnalyticEvent;
