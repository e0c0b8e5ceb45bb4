
/*
 * Declares no members, so it only marks a type; nothing can be called through it.
 */
namespace Mobile.Infrastructure.Instrumentation;

public interface ICleanupFileCachesAfterInstallService
{
}
