/*
 * Optional string-keyed map of GUISettingsStorage entries; null is allowed.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Application.Configuration
{
  public interface IGUISettingsBuildConfiguration
  {
    Dictionary<string, GUISettingsStorage>? GUISettingsStorage { get; }
  }
}
