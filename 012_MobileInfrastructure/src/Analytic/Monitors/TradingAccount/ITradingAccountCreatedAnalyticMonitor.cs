/*
 * Empty interface under which TradingAccountCreatedAnalyticMonitor is exported as a singleton.
 */
namespace Mobile.Infrastructure.Analytic.Monitors.TradingAccount;

public interface ITradingAccountCreatedAnalyticMonitor
{
}
