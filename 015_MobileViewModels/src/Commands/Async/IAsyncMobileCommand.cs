using System.Threading.Tasks;
using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.Async;

/// <summary>
/// A command whose work is asynchronous; ExecuteAsync completes when that work has finished.
/// </summary>
public interface IAsyncMobileCommand : IMobileCommand
{
    Task ExecuteAsync();
}
