/*
 * Supplies the application type as a string.
 */
namespace Mobile.Infrastructure.Server.Services;

public interface IApplicationTypeStringProvider
{
	string ApplicationType { get; }
}
