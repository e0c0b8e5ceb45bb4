/*
 * Declares combining a URL template with a one-time token into a final string.
 */
namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexUrlsFormatter
    {
        string Format(string elronexUrlTemplate, string oneTimeToken);
    }
}
