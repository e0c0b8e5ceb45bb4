using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions.Modification
{
    /// <summary>
    /// Returns an IModifyAction from the same three arguments that IModifyAction.IsMatch takes.
    /// </summary>
    public interface IModifyPositionActionService
    {
        IModifyAction GetModifyAction(IPosition position, Size desiredSize, TradeSide tradeSide);
    }
}
