using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Services.Time;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The time-zone prompt of a start whose device offset differs from the user's setting, made by the program's container:
/// the modal confirmation with "don't ask again" shows, Yes takes the device's offset, "Don't ask again" is remembered.
/// </summary>
public class TimeZonePromptTests
{
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public async Task The_prompt_changes_the_setting_or_is_not_asked_again(bool doNotAsk)
	{
		ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
		Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("IsMainThread", true));
		var pushed = new TaskCompletionSource<INavigatableViewModel>();
		var offset = TimeSpan.Zero;
		var doNotAskPressed = false;
		var container = new ExportContainer([typeof(UserTimeOffsetMismatchMonitorService).Assembly, typeof(DialogService).Assembly, typeof(ILocalTimeService).Assembly, typeof(Core.Tools.Cancellation.PublicCancellationToken).Assembly]);
		container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => pushed.TrySetResult((INavigatableViewModel)args[0])))));
		container.RegisterInstance(Stub.Of<ILocalTimeService>(("TimeOffset", TimeSpan.FromHours(9)), ("LocalUtcNow", DateTime.UtcNow)));
		container.RegisterInstance(Stub.Of<IUserTimeService>(("UserTimeOffset", (Func<object[], object>)(_ => offset)),
			("set_UserTimeOffset", (Func<object[], object>)(args => offset = (TimeSpan)args[0]))));
		container.RegisterInstance(Stub.Of<IForegroundApplicationState>());
		container.RegisterInstance(Stub.Of<IUserTimeOffsetMismatchPersistenceService>(
			("set_IsDoNotShowAgainPressed", (Func<object[], object>)(args => doNotAskPressed = (bool)args[0]))));

		container.Resolve<IUserTimeOffsetMismatchMonitorService>();
		var prompt = Assert.IsAssignableFrom<IModalConfirmationWithDoNotAskDialogViewModel>(await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
		Assert.Equal(("Change your time zone to UTC+9", "The app will display time based on this time zone. Current: UTC+0"), (prompt.Title, prompt.Content));
		if (doNotAsk)
			prompt.DoNotAskCommand.Execute();
		else
			await prompt.SubmitCommand.ExecuteAsync();

		for (var i = 0; i < 100 && offset == TimeSpan.Zero && !doNotAskPressed; i++)
			await Task.Delay(50);
		Assert.Equal(doNotAsk ? (TimeSpan.Zero, true) : (TimeSpan.FromHours(9), false), (offset, doNotAskPressed));
	}
}
