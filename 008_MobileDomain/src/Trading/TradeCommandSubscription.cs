/*
 * Turns a trade command's Done or Error event into a promise completed with Success or Failure.
 * The handlers are attached in the constructor, and both are detached on the first event before
 * the promise completes, so later events from the command no longer reach this object.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading
{
    internal class TradeCommandSubscription
    {
        private readonly ITradeCommand _command;
        
        public TradeCommandSubscription(ITradeCommand command)
        {
            _command = command;
            Promise = new Promise<PromiseResult>();
            command.Done += Done;
            command.Error += Error;
        }

        public Promise<PromiseResult> Promise { get; }

        private void Done(ITradeCommand _)
        {
            Unsubscribe();
            Promise.RaiseCompleted(PromiseResult.Success);
        }

        private void Error(ITradeCommand _, OrderErrorEventArgs __)
        {
            Unsubscribe();
            Promise.RaiseCompleted(PromiseResult.Failure);
        }

        private void Unsubscribe()
        {
            _command.Done -= Done;
            _command.Error -= Error;
        }
    }
}
