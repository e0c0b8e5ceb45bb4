/*
 * Supplies the path of the trend bar cache folder as a string.
 */
namespace Mobile.Infrastructure.Server.Trendbars;

public interface ITrendBarsCachePathService
{
    string GetOrCreateTrendBarCacheFolderPath();
}
