/*
 * Gives access to a log service that is set up through Initialize.
 */
namespace Mobile.Domain.Instrumentation.Log;

public interface ILogServiceProvider
{
    ILogService GetLogService();
        
    void Initialize(ILogService logService);
}
