/*
 * Holds one test-tools menu entry: a title, an optional icon and the command it runs, all set once
 * in the constructor and never changed.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;
using Core.Container;

namespace Mobile.ViewModels.TestTools;

public class TestToolsItemViewModel : ViewModel, ITestToolsItemViewModel
{
	public string Title { get; }

	public MenuIconType? IconType { get; }

	public IMobileCommand Command { get; }

	public TestToolsItemViewModel(string title, MenuIconType? iconType, IMobileCommand command)
	{
		Title = title;
		IconType = iconType;
		Command = command;
	}

	/// <summary>
	/// Disposes the command this entry holds before the base view model's own cleanup.
	/// </summary>
	public override void Dispose()
	{
		Command.Dispose();
		base.Dispose();
	}
}
