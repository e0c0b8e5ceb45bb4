/*
 * Subscribes to changes of the dynamic link setter's Link. For each non-empty link, it translates
 * the link and hands the result to the IB parameters detector, which saves any parameters it
 * finds. The constructor also processes the current link once, so a link set before this singleton
 * was created is still handled.
 */
using Core.Container;
using Mobile.Infrastructure.Partner;

namespace Mobile.Infrastructure.Analytic.Monitors.CampaignData;

/// <summary>
/// Keeps the introducing broker's parameters of each dynamic link that the app is opened with.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IFirebaseReferralLinkMonitor))]
public sealed class FirebaseReferralLinkMonitor : IFirebaseReferralLinkMonitor
{
    private readonly ICTraderDeepLinkIBParametersDetector _deepLinkIBParametersDetector;
    private readonly IFirebaseDynamicLinksSetter _firebaseDynamicLinksSetter;
    private readonly IFirebaseDynamicLinkTranslator _firebaseDynamicLinkTranslator;

    public FirebaseReferralLinkMonitor(
        IFirebaseDynamicLinksSetter firebaseDynamicLinksSetter,
        IFirebaseDynamicLinkTranslator firebaseDynamicLinkTranslator,
        ICTraderDeepLinkIBParametersDetector deepLinkIBParametersDetector)
    {
        _firebaseDynamicLinksSetter = firebaseDynamicLinksSetter;
        _firebaseDynamicLinkTranslator = firebaseDynamicLinkTranslator;
        _deepLinkIBParametersDetector = deepLinkIBParametersDetector;
        _firebaseDynamicLinksSetter.LinkChanged += OnLinkChanged;
        OnLinkChanged();
    }

    private void OnLinkChanged()
    {
        // Null or empty links are ignored, so clearing the link never reaches the translator.
        if (!string.IsNullOrEmpty(_firebaseDynamicLinksSetter.Link))
        {
            _deepLinkIBParametersDetector.SaveIBParametersFromDeepLinkIfExist(_firebaseDynamicLinkTranslator.Translate(_firebaseDynamicLinksSetter.Link));
        }
    }
}
