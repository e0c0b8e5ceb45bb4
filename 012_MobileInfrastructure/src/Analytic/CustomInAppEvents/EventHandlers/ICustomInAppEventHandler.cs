
/*
 * Declares no members, so it serves only as a marker type for handlers.
 */
namespace Mobile.Infrastructure.Analytic.CustomInAppEvents.EventHandlers
{
    public interface ICustomInAppEventHandler
    {
    }
}
