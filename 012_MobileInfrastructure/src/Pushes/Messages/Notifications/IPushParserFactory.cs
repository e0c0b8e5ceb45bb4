/*
 * Produces an IPushParser for a given IPushData; each parser reads one push.
 */
namespace Mobile.Infrastructure.Pushes.Messages.Notifications
{
    public interface IPushParserFactory
    {
        IPushParser Create(IPushData pushData);
    }
}
