/*
 * Picks the close action for any request whose desired size is zero and turns it into a command
 * that closes the position's whole current size. It is one of the exported IModifyAction
 * strategies that ModifyPositionActionService checks in order.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Positions.Modification
{
    [Export(typeof(IModifyAction))]
    public class CloseModifyAction : IModifyAction
    {
        private readonly IModifyPositionCommandFactory _commandFactory;

        public CloseModifyAction(IModifyPositionCommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public ModifyActionType ModifyActionType => ModifyActionType.Close;

        /// <summary>
        /// Looks only at the desired size, ignoring the position and the side, so a zero target
        /// matches on either side.
        /// </summary>
        public bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide)
        {
            return desiredSize.Value == 0;
        }

        public ITradeCommand CreateCommand(IModifyActionParams modifyActionParams)
        {
            return _commandFactory.CreatePartialClosePositionCommand(modifyActionParams.Position, modifyActionParams.Method,
                                                                     modifyActionParams.Position.Size, modifyActionParams.CheckTolerance,
                                                                     modifyActionParams.VwapCalculationMode);
        }
    }
}
