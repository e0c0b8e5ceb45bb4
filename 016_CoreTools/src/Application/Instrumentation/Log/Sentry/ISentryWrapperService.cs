namespace Core.Tools.Application.Instrumentation.Log.Sentry;

/// <summary>
/// The crash-report service that critical log events are handed to. Its operations are not used
/// by the code here yet; the platform supplies the implementation.
/// </summary>
public interface ISentryWrapperService
{
}
