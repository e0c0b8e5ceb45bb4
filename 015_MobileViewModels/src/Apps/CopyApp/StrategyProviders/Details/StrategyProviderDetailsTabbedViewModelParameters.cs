using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// Opens the details of one strategy provider on DesiredTabKind (the overview by default). When the
/// page is reached through an invite link, the link travels with the parameters and is stored on the
/// loaded strategy provider.
/// </summary>
public class StrategyProviderDetailsTabbedViewModelParameters : TabbedViewModelInitParameters<StrategyProviderDetailsTabKind>
{
    public long StrategyId { get; set; }

    /// <summary>
    /// Null unless the page was opened from an invite link.
    /// </summary>
    public InviteLinkParameters InviteLinkParameters { get; set; }

    public static StrategyProviderDetailsTabbedViewModelParameters Create(long strategyId)
    {
        return new StrategyProviderDetailsTabbedViewModelParameters { StrategyId = strategyId };
    }

    public static StrategyProviderDetailsTabbedViewModelParameters CreateWithInviteParams(long strategyId, string inviteLinkCode, long inviteLinkId)
    {
        return new StrategyProviderDetailsTabbedViewModelParameters
        {
            StrategyId = strategyId,
            InviteLinkParameters = new InviteLinkParameters(inviteLinkCode, inviteLinkId)
        };
    }
}
