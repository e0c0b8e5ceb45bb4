/*
 * This modify action applies when a position should shrink on the same side. It matches a non-zero
 * desired size smaller than the current one and builds a partial close command for the difference.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Positions.Modification
{
  [Export(typeof(IModifyAction))]
  public class PartialCloseModifyAction : IModifyAction
  {
    private readonly IModifyPositionCommandFactory _commandFactory;

    public PartialCloseModifyAction(IModifyPositionCommandFactory commandFactory)
    {
      _commandFactory = commandFactory;
    }

    public ModifyActionType ModifyActionType
    {
      get
      {
        return ModifyActionType.PartialClose;
      }
    }

    public bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide)
    {
      // A desired size of zero fails the last check, and an unchanged size fails the strict
      // less-than, so neither case matches.
      return position.TradeSide == tradeSide && desiredSize < position.Size && desiredSize.Value != decimal.Zero;
    }

    public ITradeCommand CreateCommand(IModifyActionParams modifyActionParams)
    {
      // For example, a 5-lot position with a desired size of 2 closes 3 lots.
      Size sizeToClose = modifyActionParams.Position.Size - modifyActionParams.DesiredSize;

      return _commandFactory.CreatePartialClosePositionCommand(
        modifyActionParams.Position,
        modifyActionParams.Method,
        sizeToClose,
        modifyActionParams.CheckTolerance,
        modifyActionParams.VwapCalculationMode);
    }
  }
}
