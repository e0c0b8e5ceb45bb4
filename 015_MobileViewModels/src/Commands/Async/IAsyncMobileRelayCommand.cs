/*
 * Marks the relay form of an asynchronous mobile command and adds no members.
 */
namespace Mobile.ViewModels.Commands.Async;

public interface IAsyncMobileRelayCommand : IAsyncMobileCommand
{
}
