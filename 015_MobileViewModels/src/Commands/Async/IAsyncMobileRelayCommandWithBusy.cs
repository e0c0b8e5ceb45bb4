namespace Mobile.ViewModels.Commands.Async;

/// <summary>
/// An asynchronous relay command that cannot execute while its operation is running.
/// </summary>
public interface IAsyncMobileRelayCommandWithBusy : IAsyncMobileRelayCommand
{
}
