
/*
 * Extracts a reason string from an exception.
 */
namespace Core.Tools.Application.Exceptions
{
    public interface IExceptionReasonExtractor
    {
        string GetReason(Exception exception);
    }
}
