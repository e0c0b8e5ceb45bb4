using Mobile.ViewModels.Apps.FundsManagementApp;

namespace Mobile.Droid.miriNex.Views.Apps.FundsManagementApp
{
	/// <summary>
	/// The deposit and withdrawal tabs; all tab behaviour comes from the base class.
	/// </summary>
	public class FundsManagementAppView : BaseFullScreenTabbedFragment<IFundsManagementViewModel>
	{
	}
}
