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
	public async Task RowShowsTheViewModelTitleAndAClickRunsTheViewModelCommand()
	{
		var executions = 0;
		View itemView = null;
		await OnMainLooper(() =>
		{
			ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));
			new DroidBindingInitializer().Initialize();

			var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
			itemView = bindingContext.BindingInflate(Resource.Layout.test_tools_item, null, false);
			var holder = new TestToolsItemRecyclerViewHolder(itemView, bindingContext);

			var viewModel = new TestToolsItemViewModel("Memory monitor", MenuIconType.MemoryMonitor, new MobileRelayCommand(() => executions++));
			holder.DataContext = viewModel;
		});
		await OnMainLooper(() =>
		{
			Assert.Equal("Memory monitor", itemView.FindViewById<TextView>(Resource.Id.menuItemTitle).Text);
			itemView.PerformClick();
		});

		// Once the app has started (another test), the command runs on the app's main-thread dispatcher.
		for (var until = DateTime.UtcNow.AddSeconds(5); executions == 0 && DateTime.UtcNow < until; await Task.Delay(10))
		{
		}

		Assert.Equal(1, executions);
	}

	/// <summary>
	/// Runs the action on the main looper, which a thread of its own keeps running for the rest of the test run, as the
	/// host does: an application that another test starts later takes its UI-thread work to that looper.
	/// </summary>
	internal static Task OnMainLooper(Action action)
	{
		_ = MainThread.Value;
		var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		new Handler(Looper.MainLooper).Post(() =>
		{
			try
			{
				action();
				done.SetResult();
			}
			catch (Exception e)
			{
				done.SetException(e);
			}
		});
		return done.Task.WaitAsync(TimeSpan.FromSeconds(30));
	}

	private static readonly Lazy<System.Threading.Thread> MainThread = new(() =>
	{
		var thread = new System.Threading.Thread(() =>
		{
			Looper.PrepareMainLooper();
			Looper.Loop();
		}) { IsBackground = true, Name = "main" };
		thread.Start();
		return thread;
	});
}
