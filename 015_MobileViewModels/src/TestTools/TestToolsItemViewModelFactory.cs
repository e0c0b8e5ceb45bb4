/*
 * Exported factory that builds test-tools menu entries; the icon comes last and defaults to null,
 * so callers may leave it out.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;
using Core.Container;

namespace Mobile.ViewModels.TestTools;

[Export(typeof(ITestToolsItemViewModelFactory))]
public class TestToolsItemViewModelFactory : ITestToolsItemViewModelFactory
{
	public ITestToolsItemViewModel Create(string title, IMobileCommand command, MenuIconType? iconType = null)
	{
		// Reorders the arguments, since the constructor takes the icon before the command.
		return new TestToolsItemViewModel(title, iconType, command);
	}
}
