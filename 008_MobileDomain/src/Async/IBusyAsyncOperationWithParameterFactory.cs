/*
 * Builds a busy-tracked operation for any parameter type from a function that returns the task to
 * run for each argument it receives.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
    public interface IBusyAsyncOperationWithParameterFactory
    {
        IBusyAsyncOperationWithParameter<TParameter> Create<TParameter>(
            Func<TParameter, Task> createTaskFunction);
    }
}
