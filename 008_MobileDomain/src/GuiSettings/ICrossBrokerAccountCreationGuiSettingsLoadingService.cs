/*
 * Loads GUI settings for a broker by its immutable simplified name and returns whether loading
 * succeeded; it also offers Clear and a ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.GuiSettings;

public interface ICrossBrokerAccountCreationGuiSettingsLoadingService : IReadyStatusProvider
{
    Task<bool> LoadAsync(string immutableSimplifiedName, IPublicCancellationToken cancellationToken);
    void Clear();
}
