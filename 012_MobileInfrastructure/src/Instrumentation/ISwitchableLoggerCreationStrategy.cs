/*
 * Is itself an ILoggerCreationStrategy and adds Switch, which accepts another
 * ILoggerCreationStrategy.
 */
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation
{
    public interface ISwitchableLoggerCreationStrategy : ILoggerCreationStrategy
    {
        void Switch(ILoggerCreationStrategy loggerCreationStrategy);
    }
}
