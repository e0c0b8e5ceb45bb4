/*
 * Exposes a task for awaiting asynchronous initialization.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
  public interface IAsyncInitialization
  {
    Task Initialization { get; }
  }
}
