using System;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex;
using Mobile.Droid.miriNex.Configuration;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.TestTools;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools;

namespace Mobile.Droid.Tests;

/// <summary>
/// A row of the test tools list (TestToolsItemRecyclerViewHolder) bound by the app's own binding
/// code to its view model (TestToolsItemViewModel).
/// </summary>
public class TestToolsItemBindingTests
{
	[Fact]
	public void RowShowsTheViewModelTitleAndAClickRunsTheViewModelCommand()
	{
		Looper.PrepareMainLooper();
		ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));
		new DroidBindingInitializer().Initialize();

		var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
		var itemView = bindingContext.BindingInflate(Resource.Layout.test_tools_item, null, false);
		var holder = new TestToolsItemRecyclerViewHolder(itemView, bindingContext);

		var executions = 0;
		var viewModel = new TestToolsItemViewModel("Memory monitor", MenuIconType.MemoryMonitor, new MobileRelayCommand(() => executions++));

		holder.DataContext = viewModel;
		Looper.MainLooper.RunPending();

		Assert.Equal("Memory monitor", itemView.FindViewById<TextView>(Resource.Id.menuItemTitle).Text);

		itemView.PerformClick();
		// Once the app has started (another test), the command runs on the app's main-thread dispatcher.
		for (var until = DateTime.UtcNow.AddSeconds(5); executions == 0 && DateTime.UtcNow < until; System.Threading.Thread.Sleep(10))
		{
			Looper.MainLooper.RunPending();
		}

		Assert.Equal(1, executions);
	}
}
