/*
 * Declares one parameterless InitializeAsync that returns a plain Task.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Instrumentation
{
    public interface IStartupPerformanceNotificationService
    {
        Task InitializeAsync();
    }
}
