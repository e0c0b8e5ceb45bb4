using Core.Container;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;

namespace Mobile.Droid.ViewModels.TestTools.Flags
{
	/// <summary>
	/// Opens the testing screen with all flags and the input controls.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IShowAllFlagsCommand))]
	public class ShowAllFlagsCommand : MobileRelayCommand, IShowAllFlagsCommand
	{
		public ShowAllFlagsCommand(INavigationService navigationService)
			: base(() => navigationService.Push(typeof(ReproduceIssuesViewModel)))
		{
		}
	}
}
