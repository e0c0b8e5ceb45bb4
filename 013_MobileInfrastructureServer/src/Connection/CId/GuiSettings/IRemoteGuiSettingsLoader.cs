/*
 * Contract for fetching GUI settings through a CId communicator for a broker identified by its
 * immutable simplified name. It returns either a version string or the full GUISettings, each
 * wrapped in a Result, and has an argument-less event for failed loading.
 */
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

public interface IRemoteGuiSettingsLoader
{
    Task<Result<string>> GetVersionAsync(ICIdCommunicator cIdCommunicator, string immutableSimplifiedName, IPublicCancellationToken cancellationToken);

    Task<Result<GUISettings>> GetSettingsAsync(ICIdCommunicator cIdCommunicator, string immutableSimplifiedName, IPublicCancellationToken cancellationToken);

    event Action GuiSettingsLoadingFailed;
}
