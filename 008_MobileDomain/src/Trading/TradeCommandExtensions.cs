using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading
{
    public static class TradeCommandExtensions
    {
        /// <summary>
        /// InProgress commands, and commands not executed yet, resolve on their Done or Error event. Any other state resolves at once
        /// through IsSuccess, which throws for states it does not list.
        /// </summary>
        public static IPromise<PromiseResult> ToPromise(this ITradeCommand command)
        {
            switch (command.State)
            {
                case TradeCommandState.InProgress:
                case TradeCommandState.NotExecuted:
                    return new TradeCommandSubscription(command).Promise;

                default:
                    return command.State switch
                    {
                        { } when command.State.IsSuccess() => Promise.WithResult(PromiseResult.Success),
                        _ => Promise.WithResult(PromiseResult.Failure)
                    };
            }
        }
    }
}
