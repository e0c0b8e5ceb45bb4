using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.Infrastructure.Http;
using Mobile.Infrastructure.Partner;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IReferralDeeplinkHandler), InstanceKind.Global)]
public class ReferralDeeplinkHandler : IReferralDeeplinkHandler
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ReferralDeeplinkHandler");
    private readonly IThirdPartyIBParametersStorage _thirdPartyIBParametersStorage;

    public ReferralDeeplinkHandler(IThirdPartyIBParametersStorage thirdPartyIBParametersStorage)
    {
        _thirdPartyIBParametersStorage = thirdPartyIBParametersStorage;
    }

    /// <summary>
    /// Keeps the referring trader, for the referral sent with a signed-in session; nothing is
    /// returned. It needs both referralId (a number) and referralPlantId. new Uri throws on a link
    /// that is not absolute.
    /// </summary>
    public void Handle(string link)
    {
        var query = PclHttpUtility.ParseQueryString(new Uri(link));
        query.TryGetValue("referralId", out string referralId);
        query.TryGetValue("referralPlantId", out string plantId);

        if (referralId != null && plantId != null)
        {
            _logger.Info($"Found referral deeplink with parameters: referralId={referralId}, referralPlantId={plantId}");
            if (long.TryParse(referralId, out var traderId))
            {
                _thirdPartyIBParametersStorage.SetParameters(traderId, plantId);
            }
        }
    }
}
