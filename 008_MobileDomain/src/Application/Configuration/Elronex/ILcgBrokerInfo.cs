/*
 * Broker configuration: service URLs, broker and client ids, a frame flag, and the details used
 * for opening demo or live accounts, for deposits and for the profile.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public interface ILcgBrokerInfo
{
    bool UseFramesInMobile { get; }

    string LcgUrl { get; }

    string BrokerId { get; }

    IOpenAccountInfo OpenDemoAccountInfo { get; }

    IMyLcgInfo MyLcgInfo { get; }

    IOpenAccountInfo OpenLiveAccountInfo { get; }

    IDepositInfo DepositInfo { get; }

    ProfileInfo ProfileInfo { get; }

    string AnalysisUrl { get; }

    string UserActivityPingUrl { get; }

    string RequestClientId { get; }
}
