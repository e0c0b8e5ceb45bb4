/*
 * Object initialized asynchronously under a cancellation token, which reports its state through
 * IsInitialized.
 */
using Core.Tools.Cancellation;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
  public interface IAsyncInitializationObject
  {
    bool IsInitialized { get; }

    Task Initialize(IPublicCancellationToken cancellationToken);
  }
}
