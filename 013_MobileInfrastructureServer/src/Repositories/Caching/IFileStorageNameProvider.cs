/*
 * Gives the cache folder and tries to build a file path, which is non-null whenever it returns
 * true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.Server.Repositories.Caching;

public interface IFileStorageNameProvider
{
	string CacheFolder { get; }

	bool TryGetFilePath([NotNullWhen(true)] out string? filePath);
}
