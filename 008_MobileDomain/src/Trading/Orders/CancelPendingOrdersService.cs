/*
 * Cancels pending orders by building one cancel command per order and handing each to the trading
 * command service, while keeping track of the commands still in flight. IsBusy becomes true when
 * the first command is queued. It becomes false again once every tracked command has raised either
 * Done or Error, so callers can watch IsBusyChanged to follow the whole batch.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Orders
{
  [Export(typeof(ICancelPendingOrdersService))]
  public class CancelPendingOrdersService : ICancelPendingOrdersService
  {
    private readonly IPendingOrderRepository _pendingOrderRepository;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;
    /// <summary>
    /// Holds the commands that were sent but have not finished. The busy flag is cleared only when
    /// this list drains to empty.
    /// </summary>
    private readonly List<ITradeCommand> _executingCommands = new List<ITradeCommand>();
    private bool _isBusy;

    public CancelPendingOrdersService(ITradeCommandFactory tradeCommandFactory, IPendingOrderRepository pendingOrderRepository, ITradingCommandService tradingCommandService)
    {
      _tradeCommandFactory = tradeCommandFactory;
      _pendingOrderRepository = pendingOrderRepository;
      _tradingCommandService = tradingCommandService;
    }

    public bool IsBusy
    {
      get
      {
        return _isBusy;
      }

      private set
      {
        // The event is raised only on a real change, so cancelling many orders fires IsBusyChanged
        // once at the start and once at the end.
        if (_isBusy == value)
        {
          return;
        }

        _isBusy = value;
        IsBusyChanged.Raise();
      }
    }

    public void CancelAll()
    {
      Cancel(_pendingOrderRepository.Items);
    }

    public event Action IsBusyChanged;

    /// <summary>
    /// An empty sequence queues nothing and leaves IsBusy unchanged.
    /// </summary>
    public void Cancel(IEnumerable<IOrder> orders)
    {
      foreach (IOrder pendingOrder in orders)
      {
        CancelOrder(pendingOrder);
      }
    }

    private void CancelOrder(IOrder pendingOrder)
    {
      IsBusy = true;

      var delCommand = _tradeCommandFactory.CancelOrderCommand(pendingOrder);

      // The command is tracked and its handlers are attached before execution. A command that
      // finishes inside ExecuteCommandWithNotification is therefore still removed from the list
      // and can still clear IsBusy.
      _executingCommands.Add(delCommand);

      delCommand.Done += OnCommandDone;
      delCommand.Error += OnCommandError;
      _tradingCommandService.ExecuteCommandWithNotification(delCommand);
    }

    private void OnCommandError(ITradeCommand tradeCommand, OrderErrorEventArgs orderErrorEventArgs)
    {
      OnCommandCompleted(tradeCommand);
    }

    private void OnCommandDone(ITradeCommand tradeCommand)
    {
      OnCommandCompleted(tradeCommand);
    }

    /// <summary>
    /// Done and Error are handled the same way, so a failed cancel counts as finished for the busy
    /// state.
    /// </summary>
    private void OnCommandCompleted(ITradeCommand tradeCommand)
    {
      _executingCommands.Remove(tradeCommand);

      if (_executingCommands.Count == 0)
      {
        IsBusy = false;
      }
    }
  }
}
