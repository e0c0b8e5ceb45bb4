/*
 * Declares no members, and resolving it creates the sender, whose constructor starts it working.
 */
namespace Mobile.Infrastructure.Analytic.Monitors.CampaignData;

public interface IUtmParametersAnalyticsSender
{
}
