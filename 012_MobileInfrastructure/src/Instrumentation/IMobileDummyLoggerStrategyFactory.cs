/*
 * Declares a parameterless factory that returns an ILoggerCreationStrategy.
 */
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation
{
    public interface IMobileDummyLoggerStrategyFactory
    {
        ILoggerCreationStrategy Create();
    }
}
