/*
 * An asynchronous logout command with no members beyond the async command contract.
 */
using Mobile.ViewModels.Commands.Async;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands;

using System.Threading.Tasks;
using Core.Container;
using Domain.Application;
using ViewModels.Commands.Async;

public interface ILogoutCommand : IAsyncMobileCommand
{
}
