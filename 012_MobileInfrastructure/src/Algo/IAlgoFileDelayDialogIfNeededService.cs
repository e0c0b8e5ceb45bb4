/*
 * Shows a message box with a title, content and one button, asynchronously.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoFileDelayDialogIfNeededService : IReadyStatusProviderExtended
{
    Task ShowMessageBoxAsync(string title, string content, string button);
}
