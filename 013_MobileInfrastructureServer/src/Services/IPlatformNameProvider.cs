/*
 * Supplies a platform name together with a common name variant.
 */
namespace Mobile.Infrastructure.Server.Services;

public interface IPlatformNameProvider
{
    string Name { get; }
    string CommonName { get; }
}
