using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.Infrastructure.Http;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IReferralDeeplinkHandler), InstanceKind.Global)]
public class ReferralDeeplinkHandler : IReferralDeeplinkHandler
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ReferralDeeplinkHandler");

    /// <summary>
    /// Only logs, and nothing is stored or returned. The log line needs both referralId and
    /// referralPlantId. new Uri throws on a link that is not absolute.
    /// </summary>
    public void Handle(string link)
    {
        var query = PclHttpUtility.ParseQueryString(new Uri(link));
        query.TryGetValue("referralId", out string referralId);
        query.TryGetValue("referralPlantId", out string plantId);

        if (referralId != null && plantId != null)
        {
            _logger.Info($"Found referral deeplink with parameters: referralId={referralId}, referralPlantId={plantId}");
        }
    }
}
