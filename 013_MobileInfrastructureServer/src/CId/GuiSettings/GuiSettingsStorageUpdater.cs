/*
 * Applies GUI settings for a broker by passing the call on to the cross-broker apply service.
 */
using Core.Tools.Cancellation;
using Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

namespace Mobile.Infrastructure.Server.CId.GuiSettings;

[Export(typeof(IGuiSettingsStorageUpdater))]
public class GuiSettingsStorageUpdater : IGuiSettingsStorageUpdater
{
    private readonly ICrossBrokerGuiSettingsApplyService _crossBrokerGuiSettingsApplyService;

    public GuiSettingsStorageUpdater(ICrossBrokerGuiSettingsApplyService crossBrokerGuiSettingsApplyService)
    {
        _crossBrokerGuiSettingsApplyService = crossBrokerGuiSettingsApplyService;
    }

    /// <summary>
    /// Returns the service's task directly, so its failures and cancellation reach the caller
    /// unchanged.
    /// </summary>
    public Task ApplyAsync(string brokerName, IPublicCancellationToken cancellationToken)
    {
        return _crossBrokerGuiSettingsApplyService.LoadAndApplyGuiSettingsIfRequiredAsync(brokerName, cancellationToken);
    }
}
