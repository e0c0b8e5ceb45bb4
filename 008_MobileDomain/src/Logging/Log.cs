namespace Mobile.Domain.Logging;

/// <summary>
/// Entry point of the domain's logging; the loggers themselves come from Core.Tools'
/// LoggerFactory.
/// </summary>
public static class Log
{
}
