/*
 * Closes positions by building one close command per parameter and posting each command to the
 * main thread. There, the command service runs it with notification. The asynchronous variant also
 * chains each command's promise onto one result promise, in parameter order, and returns that
 * chain. With an empty array it returns the initial success promise unchanged.
 */
using Core.Container;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading.TradingQueue;

[Export(typeof(IClosePositionsService))]
public class ClosePositionsService : IClosePositionsService
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;

    public ClosePositionsService(ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, IMainThreadDispatcher mainThreadDispatcher)
    {
        _tradeCommandFactory = tradeCommandFactory;
        _tradingCommandService = tradingCommandService;
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public void ClosePositions(ClosePositionParameter[] closePositionParameters)
    {
        foreach (var closePositionParameter in closePositionParameters)
        {
            var closePositionCommand = _tradeCommandFactory.ClosePositionCommand(closePositionParameter);
            ExecuteCommand(closePositionCommand);
        }
    }

    public IPromise<PromiseResult> ClosePositionsAsync(ClosePositionParameter[] parameters)
    {
        // The chain starts from an already-successful promise, so every command's promise is
        // appended after it.
        var promise = Promise.WithResult(PromiseResult.Success);
        foreach (var closePositionParameter in parameters)
        {
            var closePositionCommand = _tradeCommandFactory.ClosePositionCommand(closePositionParameter);
            // The continuation captures this iteration's command and turns its completion into a
            // promise. It is linked before the command is dispatched.
            promise = promise.ContinueWith(_ => closePositionCommand.ToPromise());
            ExecuteCommand(closePositionCommand);
        }

        return promise;
    }

    private void ExecuteCommand(ITradeCommand closePositionCommand)
    {
        // Execution is only queued on the main thread, so the methods return before any command
        // runs.
        _mainThreadDispatcher.ExecuteAsync(() => _tradingCommandService.ExecuteCommandWithNotification(closePositionCommand), nameof(ClosePositionsService) + "." + nameof(ExecuteCommand), DispatcherPriority.Normal);
    }
}
