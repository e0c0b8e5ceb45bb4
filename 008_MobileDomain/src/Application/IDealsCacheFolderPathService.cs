/*
 * Supplies the folder path for the light deals cache.
 */
namespace Mobile.Domain.Application
{
  public interface IDealsCacheFolderPathService
  {
    string GetLightDealsCacheFolder();
  }
}
