/*
 * A memory monitor on/off setting, with a nullable Changed event for listeners that follow
 * IsEnabled.
 */
using System;

namespace Mobile.ViewModels.TestTools.Memory
{
    public interface IMemoryMonitorSettingsService
    {
        event Action? Changed;
        bool IsEnabled { get; set; }
    }
}
