/*
 * Builds nullable signal deep links for an order or a position, and reports through IsAvailable
 * whether links can be made.
 */
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Services.Deeplink;

public interface ISignalDeepLinkCreator
{
    bool IsAvailable { get; }

    string? CreateForOrder(IOrder order);

    string? CreateForPosition(IPositionForDeepLink position);
}
