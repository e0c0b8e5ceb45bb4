namespace Mobile.Infrastructure;

public interface IFirebaseDynamicLinkTranslator
{
    /// <summary>
    /// A dynamic (short-domain) link gives the deep link that it carries; any other link is returned as it is.
    /// </summary>
    string Translate(string link);
}
