/*
 * Matches a request that changes neither side nor size and yields no command, so callers must
 * handle a null result.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Positions.Modification
{
    [Export(typeof(IModifyAction))]
    public class NoneModifyAction : IModifyAction
    {
        public ModifyActionType ModifyActionType => ModifyActionType.LeaveSize;

        /// <summary>
        /// Both the side and the size must equal the position's current values.
        /// </summary>
        public bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide)
        {
            return position.TradeSide == tradeSide && position.Size == desiredSize;
        }

        public ITradeCommand CreateCommand(IModifyActionParams modifyActionParams)
        {
            return null;
        }
    }
}
