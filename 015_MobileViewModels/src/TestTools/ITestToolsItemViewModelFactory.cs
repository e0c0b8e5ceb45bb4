/*
 * Builds a menu row view model from a title and a command; the icon type may be omitted and then
 * stays null.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;
using Core.Container;

namespace Mobile.ViewModels.TestTools;

public interface ITestToolsItemViewModelFactory
{
	ITestToolsItemViewModel Create(string title, IMobileCommand command, MenuIconType? iconType = null);
}
