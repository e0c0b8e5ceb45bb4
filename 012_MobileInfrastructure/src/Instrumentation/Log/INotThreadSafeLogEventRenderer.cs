/*
 * Declares rendering an ILogEvent into a RenderedLogEvent value.
 */
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public interface INotThreadSafeLogEventRenderer
    {
        RenderedLogEvent Render(ILogEvent logEvent);
    }
}
