/*
 * Builds a busy async operation from a function that creates its task.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
  public interface IBusyAsyncOperationFactory
  {
    IBusyAsyncOperation Create(Func<Task> createTaskFunction);
  }
}
