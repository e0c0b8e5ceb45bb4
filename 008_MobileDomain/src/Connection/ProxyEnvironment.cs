/*
 * Pairs an environment type with its name for one proxy entry.
 */
namespace Mobile.Domain.Connection
{
    public record ProxyEnvironment(string EnvironmentType, string EnvironmentName);
}
