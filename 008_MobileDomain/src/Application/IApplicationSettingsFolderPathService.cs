/*
 * Supplies paths for the broker configuration, settings and GUI settings folders, two of which may
 * be created on request.
 */
namespace Mobile.Domain.Application
{
  public interface IApplicationSettingsFolderPathService
  {
    string GetOrCreateBrokerConfigurationFolder();
    string GetSettingsDirectory();
    string GetOrCreateGUISettingsFolder();
  }
}
