/*
 * Contract for a cancellable async step that, given a broker name, loads and applies GUI settings
 * when required.
 */
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

public interface ICrossBrokerGuiSettingsApplyService
{
    Task LoadAndApplyGuiSettingsIfRequiredAsync(string brokerName, IPublicCancellationToken cancellationToken);
}
