/*
 * Immutable holder for one broker's settings: its id, whether mobile uses frames, a base address,
 * and nested info objects for opening demo and live accounts, a MyLcgInfo, deposit and profile. It
 * also holds addresses for analysis and for activity pings, plus a client id. The constructor
 * copies each argument into a get-only property with no checks, so nulls are stored as given.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public class LcgBrokerInfo : ILcgBrokerInfo
{
    public LcgBrokerInfo(string brokerId,
        bool useFramesInMobile,
        string lcgUrl,
        IOpenAccountInfo openDemoAccountInfo,
        IOpenAccountInfo openLiveAccountInfo,
        IMyLcgInfo myLcgInfo,
        IDepositInfo depositInfo,
        ProfileInfo profileInfo,
        string analysisUrl,
        string userActivityPingUrl,
        string requestClientId)
    {
        BrokerId = brokerId;
        UseFramesInMobile = useFramesInMobile;
        LcgUrl = lcgUrl;
        OpenDemoAccountInfo = openDemoAccountInfo;
        MyLcgInfo = myLcgInfo;
        OpenLiveAccountInfo = openLiveAccountInfo;
        DepositInfo = depositInfo;
        ProfileInfo = profileInfo;
        AnalysisUrl = analysisUrl;
        UserActivityPingUrl = userActivityPingUrl;
        RequestClientId = requestClientId;
    }

    public bool UseFramesInMobile { get; }
    public string LcgUrl { get; }
    public string BrokerId { get; }
    public IOpenAccountInfo OpenDemoAccountInfo { get; }
    public IMyLcgInfo MyLcgInfo { get; }
    public IOpenAccountInfo OpenLiveAccountInfo { get; }
    public IDepositInfo DepositInfo { get; }
    public ProfileInfo ProfileInfo {get;}

    public string AnalysisUrl { get; }
    public string UserActivityPingUrl { get; }
    public string RequestClientId { get; }
}
