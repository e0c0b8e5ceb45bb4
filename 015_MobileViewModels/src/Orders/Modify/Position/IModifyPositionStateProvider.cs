/*
 * Supplies the text and button state for position modification. The message and the sticky
 * button's title and subtitle are computed from the action type, the position, the desired size
 * and side, and the symbol.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Orders.Modify.Position
{
    public interface IModifyPositionStateProvider
    {
        string GetModifyMessage(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide direction, ISymbol symbol);
        string GetStickyButtonTitle(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide desiredTradeSide, ISymbol symbol);
        string GetStickyButtonSubtitle(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide desiredTradeSide, ISymbol symbol);
        /// <summary>
        /// The button state can be requested from the desired side alone, or from the side together
        /// with the modify action type.
        /// </summary>
        StickyButtonState GetStickyButtonState(TradeSide desiredTradeSide);
        StickyButtonState GetStickyButtonState(ModifyActionType modifyActionType, TradeSide desiredTradeSide);
    }
}
