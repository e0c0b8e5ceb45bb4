/*
 * Builds async commands that ignore new executions while an earlier run of the same command is
 * still being awaited.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Mobile.ViewModels.Commands.Async.Factories;

namespace Mobile.ViewModels.Extensions
{
    public static class AsyncMobileRelayCommandFactoryExtensions
    {
        private static Func<Task> AsSingularAction(this Func<Task> action)
        {
            // The returned closure captures this flag, so every call of one wrapped action shares
            // it, while each command has its own.
            bool isExecuting = false;

            return async () =>
            {
                if (isExecuting)
                {
                    return;
                }

                isExecuting = true;

                try
                {
                    await action();
                }
                finally
                {
                    // The flag is reset in finally, so a faulted or thrown task still lets the
                    // command run again.
                    isExecuting = false;
                }
            };
        }

        public static IMobileCommand CreateSingularCommand(this IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, Func<Task> executeAction)
        {
            return asyncMobileRelayCommandFactory.Create(executeAction.AsSingularAction());
        }
    }
}
