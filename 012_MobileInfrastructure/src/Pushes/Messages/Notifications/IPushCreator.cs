/*
 * Builds the parts of one push type, named by TypeValue: titles, body and links are read through
 * an IPushParser, while both action-title methods take no parser, so they cannot read the push's
 * fields.
 */
namespace Mobile.Infrastructure.Pushes.Messages.Notifications
{
    public interface IPushCreator
    {
        string TypeValue { get; }
        bool ShowForSelectedAccount { get; }

        string GetMessageTitle(IPushParser parser);

        string GetMessageBody(IPushParser parser);

        string GetShortBrokerTitle(IPushParser parser);

        string GetFirstActionTitle();

        string GetFirstActionLink(IPushParser parser);

        string GetSecondActionTitle();

        string GetSecondActionLink(IPushParser parser);

        string GetDefaultLink(IPushParser parser);
    }
}
