/*
 * Android-side tests that run the app's views and binding code on a main looper the tests start
 * themselves. They cover binding and clicking a test-tools row, replacing an item in a horizontal
 * items control, the money slider's progress scale, opening a combo box list, HTML-to-spanned
 * conversion, and hit-testing a point in a view group. All UI work goes through OnMainLooper,
 * which starts the looper thread once per process, posts each action to it, and turns an exception
 * into a failed task. Tests that inflate layouts first load the res folder beside the test
 * binaries and initialize binding.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Mobile.Droid.miriNex;
using Mobile.Droid.miriNex.Configuration;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Controls.HtmlTextView;
using Mobile.Droid.miriNex.Views.Extensions;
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
			// Resource ids, layouts and binding must be set up in this process before
			// BindingInflate can resolve the layout and its bindings.
			ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));
			new DroidBindingInitializer().Initialize();

			var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
			itemView = bindingContext.BindingInflate(Resource.Layout.test_tools_item, null, false);
			var holder = new TestToolsItemRecyclerViewHolder(itemView, bindingContext);

			var viewModel = new TestToolsItemViewModel("Memory monitor", MenuIconType.MemoryMonitor, new MobileRelayCommand(() => executions++));
			// Setting DataContext is what binds the title text and the click to this view model.
			holder.DataContext = viewModel;
		});
		// The check runs in a separate post, so anything the binding queued on the looper during
		// the first post has already run.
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

	[Fact]
	public async Task ItemsControlShowsAReplacedItemInItsPlace()
	{
		var items = new ObservableCollection<object> { "EURUSD", "GBPUSD", "USDJPY" };
		HorizontalItemsControl control = null;
		await OnMainLooper(() =>
		{
			control = new HorizontalItemsControl(Application.Context, null);
			control.SetViewFactory((item, context) => new TextView(context) { Text = (string)item });
			control.ItemsSource = items;
			// The replacement happens after ItemsSource is set, so the control must react to a
			// Replace change at index 1 rather than appending a view.
			items[1] = "AUDUSD";
		});

		Assert.Equal(new[] { "EURUSD", "AUDUSD", "USDJPY" },
			Enumerable.Range(0, control.ItemsPanel.ChildCount).Select(i => ((TextView)control.ItemsPanel.GetChildAt(i)).Text));
	}

	[Fact]
	public async Task MoneySliderPutsTheThumbMidwayForAValueMidwayFromZero()
	{
		MoneySliderWithMinValue slider = null;
		await OnMainLooper(() =>
			slider = new MoneySliderWithMinValue(Application.Context, null) { MinValue = 0, MaxValue = 1000, Value = 500 });

		// For the range 0 to 1000, the test expects the midway value 500 to give progress 2500.
		Assert.Equal(2500, slider.Progress);
	}

	[Fact]
	public async Task ComboBoxWithNothingSelectedOpensItsListOnATap()
	{
		Window window = null;
		await OnMainLooper(() =>
		{
			ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));
			new DroidBindingInitializer().Initialize();
			DroidInfrastructureServices.ForegroundUIThreadApplicationState ??= new ActiveApplicationState();
			window = new Window(Application.Context);
			window.SetContentView(Resource.Layout.TemplateAdvancedAccountSettings);
			var comboBox = window.FindViewById<ComboBox>(Resource.Id.LeverageComboBox);
			comboBox.ItemsSource = new[] { "1:100", "1:200" };
			// The window is attached before the tap. The list the tap opens is expected as the
			// decor view's second child.
			window.Attach();
			comboBox.PerformClick();
		});

		Assert.IsType<ListView>(window.DecorView.GetChildAt(1));
	}

	/// <summary>
	/// Always active, with an activation that is already complete. The two events ignore
	/// subscribers, so they are never raised.
	/// </summary>
	private sealed class ActiveApplicationState : Mobile.Droid.Infrastructure.Application.IForegroundUIThreadApplicationState
	{
		public bool IsActive => true;
		public event Action Activated { add { } remove { } }
		public event Action Deactivated { add { } remove { } }
		public Task Activation => Task.CompletedTask;
	}

	[Fact]
	public void HtmlStyledSpanBoldsOnlyItsOwnText()
	{
		// The section and p wrappers add no text. Only "Buy", at positions 0 to 3, should carry
		// the bold StyleSpan, not " now".
		var text = HtmlDroidConverter.ConvertHtmlToSpannedText("<section><p><span style=\"font-weight:bold\">Buy</span> now</p></section>");

		Assert.Equal("Buy now", text.ToString());
		var bold = text.GetSpans(0, text.Length(), Java.Lang.Class.FromType(typeof(StyleSpan))).Single();
		Assert.Equal((0, 3), (text.GetSpanStart(bold), text.GetSpanEnd(bold)));
	}

	[Fact]
	public async Task ViewAtAPointBesideTheOnlyChildIsTheGroup()
	{
		View hit = null;
		FrameLayout group = null;
		await OnMainLooper(() =>
		{
			group = new FrameLayout(Application.Context);
			var child = new TextView(Application.Context);
			group.AddView(child);
			group.Layout(0, 0, 100, 100);
			child.Layout(0, 0, 10, 10);
			// The point (50, 50) lies inside the group's 100×100 bounds but outside the child's
			// 10×10, so the group itself is returned.
			hit = group.FindViewAtPosition(50, 50);
		});

		Assert.Same(group, hit);
	}

	/// <summary>
	/// Runs the action on the main looper, which a thread of its own keeps running for the rest of the test run, as the
	/// host does: an application that another test starts later takes its UI-thread work to that looper.
	/// </summary>
	internal static Task OnMainLooper(Action action)
	{
		// Touching the Lazy starts the looper thread, once per process, before Looper.MainLooper
		// is used.
		_ = MainThread.Value;
		// Continuations run asynchronously, so the awaiting test resumes off the looper thread
		// instead of inside the posted callback.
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
		// If the looper never runs the post, the test fails after 30 seconds instead of hanging.
		return done.Task.WaitAsync(TimeSpan.FromSeconds(30));
	}

	/// <summary>
	/// A background thread, so the endless Loop does not keep the test process alive.
	/// </summary>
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
