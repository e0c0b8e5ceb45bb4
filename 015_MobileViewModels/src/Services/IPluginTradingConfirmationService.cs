/*
 * Records and looks up, by plugin id, the user's trading confirmation, using a Try pattern for
 * lookups; the service is disposable.
 */
using System;

namespace Mobile.ViewModels.Services;

public interface IPluginTradingConfirmationService : IDisposable
{
    bool TryGetTradingConfirmationForPlugin(long pluginId, out bool confirmed);

    void SetUserConfirmedTradingForPlugin(long pluginId, bool confirmed);
}
