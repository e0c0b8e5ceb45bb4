
/*
 * Declares a single read-only string property, ApplicationId, to implement.
 */
namespace Mobile.Infrastructure.Application.ApplicationVersion
{
    public interface IApplicationVersionCheckIdProvider
    {
        string ApplicationId { get; }
    }
}
