using Mobile.Domain.Deals;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails.Info;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Info;

/// <summary>
/// Ids and status of a closing deal: the deal, the order that requested it, the position it closed
/// and its impact on that position. The light deal carries no channel, label, comment or offset
/// list, so those stay hidden.
/// </summary>
public sealed class DealDetailsInfoCardViewModel : ViewModel, IDealDetailsInfoCardViewModel
{
    public DealDetailsInfoCardViewModel(IClosingLightDeal deal)
    {
        DealID = string.Format(UniversalStrings.DID0, deal.Id);
        // The status text is the enum member name, as on the copy deal's card.
        StatusString = deal.DealStatus.ToString();
        StatusValue = deal.DealStatus;
        RequestingOrder = string.Format(UniversalStrings.OID0, deal.OrderId);
        ResultingPosition = string.Format(UniversalStrings.PID0, deal.PositionId);
        PositionImpact = deal.PositionImpact switch
        {
            Domain.Deals.PositionImpact.Opening => MobileStrings.Opening,
            Domain.Deals.PositionImpact.Closing => MobileStrings.Closing,
            _ => string.Empty,
        };
    }

    public string DealID { get; }

    public string StatusString { get; }

    public DealStatus StatusValue { get; }

    public string RequestingOrder { get; }

    public bool IsRequestingOrderVisible => true;

    public string ResultingPosition { get; }

    public string PositionImpact { get; }

    public bool IsPositionImpactVisible => PositionImpact.Length > 0;

    public string Channel => string.Empty;

    public bool IsChannelVisible => false;

    public string Label => string.Empty;

    public string Comment => string.Empty;

    public bool AreLabelAndCommentVisible => false;

    public IDealOffsetCollectionViewModel ClosedByDealsViewModel => DealOffsetCollectionViewModel.Empty;

    public IDealOffsetCollectionViewModel ClosingDealsViewModel => DealOffsetCollectionViewModel.Empty;

    public bool AreClosingDealsVisible => false;

    public bool AreClosedByDealsVisible => false;
}
