namespace Core.Tools.Extensions;

/// <summary>
/// Resolving a service by its type from a service provider (the container is one).
/// </summary>
public static class ResolverExtensions
{
    /// <summary>
    /// The service of type T; throws when the provider has none.
    /// </summary>
    public static T Resolve<T>(this IServiceProvider serviceProvider) where T : class =>
        serviceProvider.GetService(typeof(T)) as T ?? throw new InvalidOperationException($"No service of type {typeof(T).FullName}");
}
