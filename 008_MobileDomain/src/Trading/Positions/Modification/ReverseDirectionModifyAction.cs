/*
 * This modify action applies when the requested side differs from the position's side and the
 * desired size is non-zero. It issues a single market order on the requested side.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Positions.Modification
{
  [Export(typeof(IModifyAction))]
  public class ReverseDirectionModifyAction : IModifyAction
  {
    private readonly IModifyPositionCommandFactory _commandFactory;

    public ReverseDirectionModifyAction(IModifyPositionCommandFactory commandFactory)
    {
      _commandFactory = commandFactory;
    }

    public ModifyActionType ModifyActionType
    {
      get
      {
        return ModifyActionType.Reverse;
      }
    }

    public bool IsMatch(IPosition position, Size desiredSize, TradeSide tradeSide)
    {
      return position.TradeSide != tradeSide && desiredSize.Value != decimal.Zero;
    }

    public ITradeCommand CreateCommand(IModifyActionParams modifyActionParams)
    {
      // Adding the two sizes lets one order offset the existing position and also open the desired
      // one. For example, a 2-lot buy with a desired 3-lot sell sends a 5-lot order on the sell
      // side.
      Size sizeToReverse = modifyActionParams.Position.Size + modifyActionParams.DesiredSize;

      return _commandFactory.PositionMarketOrderCommand(
        modifyActionParams.Position, modifyActionParams.Method,
        sizeToReverse, modifyActionParams.TradeSide, modifyActionParams.VwapCalculationMode, modifyActionParams.CheckTolerance);
    }
  }
}
