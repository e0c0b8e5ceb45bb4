/*
 * Command marker for toggling the memory monitor, with no members.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using ViewModels.Commands;
using ViewModels.TestTools.Memory;

public interface IToggleMemoryMonitorCommand : IMobileCommand
{
}
