using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.CId.GuiSettings;

/// <summary>
/// Brings the stored GUI settings in line with the given broker before signing in to one of its
/// accounts.
/// </summary>
public interface IGuiSettingsStorageUpdater
{
    Task ApplyAsync(string brokerName, IPublicCancellationToken cancellationToken);
}
