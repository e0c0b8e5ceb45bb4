/*
 * Exposes a task for main application initialization.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Application
{
  public interface IMainApplicationInitializedSignalService
  {
    Task Initialized { get; }
  }
}
