/*
 * Declares a void ApplyIfNeeded call that takes a URI string.
 */
namespace Mobile.Infrastructure.DeepLinks.UITests
{
    public interface IUITestsStartedLinkService
    {
        void ApplyIfNeeded(string uri);
    }
}
