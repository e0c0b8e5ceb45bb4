
/*
 * Returns an anonymous id as a string for analytics use.
 */
namespace Mobile.Infrastructure.Analytic
{
    public interface IAnalyticsAnonymousIdProvider
    {
        string GetAnonymousId();
    }
}
