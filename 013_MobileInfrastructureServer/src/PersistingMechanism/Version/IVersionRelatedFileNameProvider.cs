/*
 * Turns a base file name into one that includes a version.
 */
namespace Mobile.Infrastructure.Server.PersistingMechanism.Version;

public interface IVersionRelatedFileNameProvider
{
    string WithVersion( string fileNameWithoutVersion );
}
