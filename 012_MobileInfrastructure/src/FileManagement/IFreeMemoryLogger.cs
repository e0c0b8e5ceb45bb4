/*
 * Declares a parameterless method that returns a string ready for logging.
 */
namespace Mobile.Infrastructure.FileManagement
{
    public interface IFreeMemoryLogger
    {
        string FormatForLog();
    }
}
