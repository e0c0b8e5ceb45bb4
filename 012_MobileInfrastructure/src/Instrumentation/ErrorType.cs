namespace Mobile.Infrastructure.Instrumentation;

/// <summary>
/// The kind of failure that ended an exception's handling, which picks the message the user sees.
/// </summary>
public enum ErrorType
{
	Crash,
	OutOfMemory
}
