/*
 * Declares a stake default size service with no members of its own.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public interface IStakeDefaultSizeService
    {
    }
}
