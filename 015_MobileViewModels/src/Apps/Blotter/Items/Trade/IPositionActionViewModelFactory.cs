/*
 * Creates the position action for a blotter item, position id and trader account, or returns null.
 */
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IPositionActionViewModelFactory
{
    IPositionActionViewModel? Create(
        IBlotterItem blotterItem,
        long blotterPositionId,
        ICIdTraderAccount blotterTraderAccount);
}
