/*
 * Both requests go through the caller's communicator with the same timeout and the caller's
 * cancellation token, and return an Ok result on success. Every failure goes through Failed, which
 * raises GuiSettingsLoadingFailed before returning an Error. Listeners therefore hear of each
 * failed attempt, whether it was a version check or a settings fetch.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.GuiSettings;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

/// <summary>
/// Asks the account server for a broker's GUI settings: their current version alone, or the settings, which the
/// translator turns into the model. A failed or refused request gives an error and raises GuiSettingsLoadingFailed.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IRemoteGuiSettingsLoader))]
public class RemoteGuiSettingsLoader : IRemoteGuiSettingsLoader
{
    /// <summary>
    /// The timeout applies to each request separately, so a version check followed by a settings
    /// fetch can take up to twice this long.
    /// </summary>
    private static readonly TimeSpan Timeout = 30.Seconds();

    private readonly Lazy<IGuiSettingsTranslator> _translator;

    public RemoteGuiSettingsLoader(Lazy<IGuiSettingsTranslator> translator)
    {
        _translator = translator;
    }

    public event Action GuiSettingsLoadingFailed;

    public async Task<Result<string>> GetVersionAsync(ICIdCommunicator cIdCommunicator, string immutableSimplifiedName, IPublicCancellationToken cancellationToken)
    {
        var result = await cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoCIDGuiSettingsVersionRes>(
            new ProtoCIDGuiSettingsVersionReq { BrokerName = immutableSimplifiedName }, Timeout, cancellationToken);
        if (result.Succeed)
        {
            // The version is returned exactly as the server sends it. Comparing it with a stored
            // version is left to the caller.
            return new Ok<string>(result.Response.CurrentVersion);
        }

        return Failed<string>();
    }

    public async Task<Result<GUISettings>> GetSettingsAsync(ICIdCommunicator cIdCommunicator, string immutableSimplifiedName, IPublicCancellationToken cancellationToken)
    {
        var result = await cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoCIDGetGuiSettingsRes>(
            new ProtoCIDGetGuiSettingsReq { BrokerName = immutableSimplifiedName }, Timeout, cancellationToken);
        if (result.Succeed)
        {
            // The translator is resolved on the first successful fetch. Translation is awaited,
            // and its exceptions are not caught here.
            return new Ok<GUISettings>(await _translator.Value.ToDomainAsync(result.Response, immutableSimplifiedName));
        }

        return Failed<GUISettings>();
    }

    private Result<T> Failed<T>()
    {
        // The event is raised synchronously, before the error result is returned.
        GuiSettingsLoadingFailed?.Invoke();
        return new Error<T>();
    }
}
