/*
 * Empty interface with no members to implement; a type name only.
 */
namespace Mobile.Infrastructure.Analytic.Monitors;

public interface IAttributionSystemsAnalyticMonitor
{
}
