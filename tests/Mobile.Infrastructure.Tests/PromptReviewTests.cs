using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application;
using Mobile.Domain.PromptReview;
using Mobile.Domain.Time;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.PromptReview;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The review prompt made by the program's container names the profit; Rate notes the redirect and opens the rating page,
/// Later does neither.
/// </summary>
public class PromptReviewTests
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public async Task Rate_opens_the_store_and_later_does_not(bool rate)
	{
		ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
		var pushed = new TaskCompletionSource<INavigatableViewModel>();
		var redirects = 0;
		var storeOpened = new TaskCompletionSource<bool>();
		var tracked = new TaskCompletionSource<bool>();
		var container = new ExportContainer([typeof(PromptReviewDialogService).Assembly, typeof(ILocalTimeService).Assembly, typeof(Core.Tools.Cancellation.PublicCancellationToken).Assembly]);
		container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => pushed.TrySetResult((INavigatableViewModel)args[0])))));
		container.RegisterInstance(Stub.Of<ILocalTimeService>(("LocalUtcNow", DateTime.UtcNow)));
		container.RegisterInstance(Stub.Of<IPlatformStoreService>(("TryGoToApplicationRatingPage", (Func<object[], object>)(_ => storeOpened.TrySetResult(true)))));
		container.RegisterInstance(Stub.Of<IPromptReviewPersistenceService>(("AddRedirectDate", (Func<object[], object>)(_ => redirects++))));
		container.RegisterInstance(Stub.Of<IAnalyticService>(("Track", (Func<object[], object>)(_ => tracked.TrySetResult(true)))));

		container.Resolve<IPromptReviewDialogService>().Show(new PromptReviewParameters(42.5m));
		var prompt = Assert.IsAssignableFrom<IPromptReviewDialogViewModel>(await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
		Assert.Equal(("Enjoying the app?", "Your last trade made 42.50 USD. Would you rate the app in the store?", "Rate", "Later"),
			(prompt.Title, prompt.Content, prompt.OkButtonText, prompt.CancelButtonText));
		if (rate)
			await prompt.SubmitCommand.ExecuteAsync();
		else
			prompt.CancelCommand.Execute();

		await tracked.Task.WaitAsync(TimeSpan.FromSeconds(10));
		Assert.Equal((rate ? 1 : 0, rate), (redirects, storeOpened.Task.IsCompleted));
	}
}
