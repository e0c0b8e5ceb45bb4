/*
 * Declares conversion of any object into a string for logging.
 */
namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IProtoLogFormatter
    {
        string FormatForLog(object protoObject);
    }
}
