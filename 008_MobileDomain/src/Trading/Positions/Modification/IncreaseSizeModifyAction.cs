/*
 * Handles requests that keep the position's side but ask for a larger size, producing a market
 * order for just the difference. ModifyPositionActionService picks it when IsMatch returns true.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Positions.Modification
{
    [Export(typeof(IModifyAction))]
    public class IncreaseSizeModifyAction : IModifyAction
    {
        private readonly IModifyPositionCommandFactory _commandFactory;

        public IncreaseSizeModifyAction(IModifyPositionCommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public ModifyActionType ModifyActionType => ModifyActionType.IncreaseSize;

        /// <summary>
        /// Needs both the same side and a strictly larger size; an equal size on the same side
        /// matches NoneModifyAction instead.
        /// </summary>
        public bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide)
        {
            return position.TradeSide == tradeSide && desiredSize > position.Size;
        }

        public ITradeCommand CreateCommand(IModifyActionParams modifyActionParams)
        {
            // Example: a 5,000 position with a desired size of 8,000 gives sizeToAdd 3,000, which
            // becomes the order size.
            var sizeToAdd = modifyActionParams.DesiredSize - modifyActionParams.Position.Size;
            return _commandFactory.AddSizeToPositionCommand(modifyActionParams.Position, modifyActionParams.Method, sizeToAdd,
                                                            modifyActionParams.VwapCalculationMode, modifyActionParams.CheckTolerance);
        }
    }
}
