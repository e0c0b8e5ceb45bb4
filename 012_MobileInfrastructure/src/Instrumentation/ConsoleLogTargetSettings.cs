/*
 * Holds the minimum log level, Info, for the console log target.
 */
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation;

public static class ConsoleLogTargetSettings
{
	public static readonly LogLevel MinLogLevel = LogLevel.Info;
}
