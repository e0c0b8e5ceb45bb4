/*
 * Supplies the folder path for the trade statistic cache.
 */
namespace Mobile.Domain.Application
{
  public interface ITradeStatisticCacheFolderPathService
  {
    string GetStatisticCacheFolder();
  }
}
