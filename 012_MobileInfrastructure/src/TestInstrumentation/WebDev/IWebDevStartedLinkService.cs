/*
 * Receives a deep link string and applies it only when needed.
 */
namespace Mobile.Infrastructure.TestInstrumentation.WebDev
{
    public interface IWebDevStartedLinkService
    {
        void ApplyIfNeeded(string deepLink);
    }
}
