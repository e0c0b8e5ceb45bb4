/*
 * Info card for a deal, showing its id, status as text and as a value, order, position and impact
 * details, channel, label and comment. Optional parts are paired with visibility flags. Two offset
 * collections hold the closing deals and the closed-by deals, and the card is disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Deals;

namespace Mobile.ViewModels.DealDetails.Info;

public interface IDealDetailsInfoCardViewModel : IViewModel, IDisposable
{
    string DealID { get; }
    string StatusString { get; }
    DealStatus StatusValue { get; }
    string RequestingOrder { get; }
    bool IsRequestingOrderVisible { get; }
    string ResultingPosition { get; }
    string PositionImpact { get; }
    bool IsPositionImpactVisible { get; }
    string Channel { get; }
    bool IsChannelVisible { get; }
    string Label { get; }
    string Comment { get; }
    bool AreLabelAndCommentVisible { get; }
    IDealOffsetCollectionViewModel ClosedByDealsViewModel { get; }
    IDealOffsetCollectionViewModel ClosingDealsViewModel { get; }
    bool AreClosingDealsVisible { get; }
    bool AreClosedByDealsVisible { get; }
}
