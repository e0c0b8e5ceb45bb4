/*
 * A relay command whose action pushes UiTweakToolsViewModel through the injected navigation
 * service. A new instance is created for each dependency.
 */
using Core.Container;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;

namespace Mobile.Droid.ViewModels.TestTools.UiTweakTools
{
	/// <summary>
	/// Opens the UI tweak test tool.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IShowUITweakToolsCommand))]
	public class ShowUITweakToolsCommand : MobileRelayCommand, IShowUITweakToolsCommand
	{
		public ShowUITweakToolsCommand(INavigationService navigationService)
			: base(() => navigationService.Push(typeof(UiTweakToolsViewModel)))
		{
		}
	}
}
