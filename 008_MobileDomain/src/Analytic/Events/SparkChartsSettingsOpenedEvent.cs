
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда открываются настройки сеттингс с графиков
/// </summary>
/// <param name="TimePeriod">таймфрейм</param>
public sealed record SparkChartsSettingsOpenedEvent(string TimePeriod)
    : IAnalyticEvent;
