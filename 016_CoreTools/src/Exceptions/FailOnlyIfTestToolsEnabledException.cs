namespace Core.Tools.Exceptions;

/// <summary>
/// Thrown for a condition that must fail a test run but is only logged in production.
/// </summary>
public class FailOnlyIfTestToolsEnabledException : Exception
{
    public FailOnlyIfTestToolsEnabledException(string message)
        : base(message)
    {
    }

    public FailOnlyIfTestToolsEnabledException(Exception innerException)
        : base(innerException?.Message, innerException)
    {
    }
}
