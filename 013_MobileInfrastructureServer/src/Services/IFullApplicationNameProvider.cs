/*
 * Supplies the full application name as a string.
 */
namespace Mobile.Infrastructure.Server.Services;

public interface IFullApplicationNameProvider
{
    string GetName();
}
