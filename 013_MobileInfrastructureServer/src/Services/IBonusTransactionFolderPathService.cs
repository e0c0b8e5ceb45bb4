namespace Mobile.Infrastructure.Server.Services;

/// <summary>
/// GetOrCreate: the folder may be created by this call.
/// </summary>
public interface IBonusTransactionFolderPathService
{
	/// <returns>Путь к папке, или <c>null</c>, если папка не была создана.</returns>
	string GetOrCreateBonusesCacheFolder();
}
