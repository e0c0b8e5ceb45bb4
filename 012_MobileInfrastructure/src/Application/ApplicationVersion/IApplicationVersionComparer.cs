
/*
 * Declares one check that takes an application version and an API version and returns a bool.
 */
namespace Mobile.Infrastructure.Application.ApplicationVersion
{
    public interface IApplicationVersionComparer
    {
        bool CheckApplicationVersion(string applicationVersion, string apiVersion);
    }
}
