using Mobile.Droid.miriNex.Navigation;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Help;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Help;

namespace Mobile.Droid.Tests;

/// <summary>
/// The copy app's pages that its callers push by type (the help button, the restart item and the screen switcher, the
/// start's confirmation) are shown by the app's views as MainActivityFragmentActivator finds them.
/// </summary>
public class CopyPagesViewsTests
{
	[Theory]
	[InlineData(typeof(CopyHelpViewModel), typeof(CopyHelpView))]
	[InlineData(typeof(RestartCopyingViewModel), typeof(RestartCopyingView))]
	[InlineData(typeof(StartCopyingWarningPageViewModel), typeof(StartCopyingWarningPageView))]
	public void Each_pushed_copy_page_has_its_view(Type viewModel, Type view)
	{
		Assert.Equal(view, MainActivityFragmentActivator.FindViewType(viewModel));
	}
}
