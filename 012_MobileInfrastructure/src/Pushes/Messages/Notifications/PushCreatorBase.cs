/*
 * Base for push creators. Subclasses supply the type value, title, body and action titles from an
 * IPushParser. The defaults give no action links, use the parser's broker title, and make the
 * default link fall back to the first action link.
 */
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

public abstract class PushCreatorBase : IPushCreator
{
    public abstract string TypeValue { get; }

    public virtual bool ShowForSelectedAccount => false;

    public abstract string GetMessageTitle(IPushParser parser);

    public abstract string GetMessageBody(IPushParser parser);

    public virtual string GetShortBrokerTitle(IPushParser parser)
    {
        return parser.ShortBrokerTitle;
    }

    public virtual string? GetFirstActionLink(IPushParser parser) => null;

    /// <summary>
    /// Uses an empty string when there is no first action link, so the default link is never null.
    /// </summary>
    public virtual string GetDefaultLink(IPushParser parser) => GetFirstActionLink(parser) ?? string.Empty;

    public abstract string? GetFirstActionTitle();

    public virtual string? GetSecondActionLink(IPushParser parser) => null;

    public abstract string? GetSecondActionTitle();

    protected static string GetLinkWithAccount(string baseLink, IPushParser parser)
    {
        var accountLogin = $"acc={parser.AccountLogin}";
        // With AccountLogin 123 and PlantId "p1" the result is "base?acc=123&plant=p1". Without
        // plant text it is "base?acc=123". A null AccountLogin interpolates as empty, giving
        // "base?acc=".
        var plantQueryParameter = parser.PlantId.HasChars() ? @$"&plant={parser.PlantId}" : string.Empty;

        return $"{baseLink}?{accountLogin}{plantQueryParameter}";
    }
}
