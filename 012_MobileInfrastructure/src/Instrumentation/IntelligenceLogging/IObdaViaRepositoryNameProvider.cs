/*
 * Declares two parameterless string getters: a repository name and a short application version.
 */
namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaRepositoryNameProvider
    {
        string GetRepositoryName();
        string GetShortApplicationVersion();
    }
}
