/*
 * Declares the factory for position trading commands: close by single or double tap, and the
 * confirmation commands for doubling and reversing. Every command is tied to one position and one
 * execution context, and carries a method string.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Commands.Positions.DoublePosition;
using Mobile.ViewModels.Commands.Positions.ReversePosition;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions
{
    public interface IPositionTradingCommandsFactory
    {
        /// <summary>
        /// Close commands also take the VWAP calculation mode, which the double and reverse
        /// commands do not take.
        /// </summary>
        IClosePositionCommand CreateClosePositionSingleTapCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode);
        IClosePositionCommand CreateClosePositionDoubleTapCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode);
        IDoublePositionConfirmationCommand CreateDoublePositionConfirmationCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method);
        IReversePositionConfirmationCommand CreateReversePositionConfirmationCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method);
    }
}
