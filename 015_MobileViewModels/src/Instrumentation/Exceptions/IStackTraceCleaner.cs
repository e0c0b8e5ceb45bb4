/*
 * Turns an exception stack trace string into another string through a single method.
 */
namespace Mobile.ViewModels.Instrumentation.Exceptions;

public interface IStackTraceCleaner
{
    string ClearAndCut(string exceptionStackTrace);
}
