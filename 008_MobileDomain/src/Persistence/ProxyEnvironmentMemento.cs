/*
 * Persisted environment type and name for a proxy, both nullable.
 */
namespace Mobile.Domain.Persistence
{
    public class ProxyEnvironmentMemento
    {
        public string? EnvironmentType { get; set; }
        public string? EnvironmentName { get; set; }
    }
}
