using Mobile.Domain.Sizes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions.Modification
{
    /// <summary>
    /// One kind of size change: IsMatch tests a position against a desired size and side, and
    /// CreateCommand builds an ITradeCommand from IModifyActionParams, which carries those same
    /// three values.
    /// </summary>
    public interface IModifyAction
    {
        ModifyActionType ModifyActionType { get; }
        bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide);
        ITradeCommand CreateCommand(IModifyActionParams modifyActionParams);
    }
}
