/*
 * Empty interface under which TradingAnalyticMonitor is exported as a singleton.
 */
namespace Mobile.Infrastructure.Analytic.Monitors.Trading;

public interface ITradingAnalyticMonitor
{
}
