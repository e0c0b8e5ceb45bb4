/*
 * Checks the store-review prompt twice through the program's container. First the dialog service
 * is resolved with stubbed navigation, store, persistence and analytics, and the effects of each
 * button are read. Then the daemon runs against a stubbed connection and deal stream, so the test
 * decides when the connection becomes ready and when a trade closes. Task completion sources,
 * awaited with a timeout, signal the asynchronous steps.
 */
using Core.Container;
using Core.Tools.Tasks;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.PromptReview;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Time;
using Mobile.Infrastructure.PromptReview;
using Mobile.Infrastructure.Server.Repositories.Deals;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.PromptReview;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The review prompt made by the program's container names the profit; Rate notes the redirect and opens the rating page,
/// Later does neither. A profitable trade of the history loaded at sign-in asks nothing; one closed meanwhile asks.
/// </summary>
public class PromptReviewTests
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public async Task Rate_opens_the_store_and_later_does_not(bool rate)
	{
		ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
		Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
		// Each source completes when the matching collaborator is called, which lets the test
		// await steps that run asynchronously.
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

		// The profit of 42.5 is formatted with two decimals, which gives 42.50 USD in the content.
		container.Resolve<IPromptReviewDialogService>().Show(new PromptReviewParameters(42.5m));
		var prompt = Assert.IsAssignableFrom<IPromptReviewDialogViewModel>(await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
		Assert.Equal(("Enjoying the app?", "Your last trade made 42.50 USD. Would you rate the app in the store?", "Rate", "Later"),
			(prompt.Title, prompt.Content, prompt.OkButtonText, prompt.CancelButtonText));
		if (rate)
			await prompt.SubmitCommand.ExecuteAsync();
		else
			prompt.CancelCommand.Execute();

		// Both paths track an analytics event, and the test waits for it before reading the
		// redirect count and whether the store was opened.
		await tracked.Task.WaitAsync(TimeSpan.FromSeconds(10));
		Assert.Equal((rate ? 1 : 0, rate), (redirects, storeOpened.Task.IsCompleted));
	}

	[Fact]
	public async Task An_old_trade_of_the_loaded_history_asks_nothing_and_a_trade_closed_after_sign_in_does()
	{
		ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
		var connected = false;
		Action connectionChanged = null;
		Action<IClosingLightDeal> closed = null;
		var shown = new TaskCompletionSource<PromptReviewParameters>();
		// The history loaded at sign-in holds one trade of 500, well above the profit setting of
		// 30.
		IReadOnlyCollection<IClosingLightDeal> history = [Stub.Of<IClosingLightDeal>(("Id", 1L), ("NetProfit", 500m))];
		var container = new ExportContainer([typeof(PromptReviewDaemon).Assembly, typeof(LightDealRepository).Assembly, typeof(ILocalTimeService).Assembly, typeof(Core.Tools.Cancellation.PublicCancellationToken).Assembly]);
		// IsReady reads the local flag on each call, and the stub keeps the handler subscribed to
		// IsReadyChanged so the test can raise it.
		container.RegisterInstance(Stub.Of<IServerCommunicator>(("IsReady", (Func<object[], object>)(_ => connected)),
			("add_IsReadyChanged", (Func<object[], object>)(args => connectionChanged += (Action)args[0]))));
		container.RegisterInstance(Stub.Of<IDealProtoExecutionEventSubscription>(("add_Received", (Func<object[], object>)(args => closed = (Action<IClosingLightDeal>)args[0]))));
		container.RegisterInstance(Stub.Of<IClosingLightDealItemSource>(("LoadAsync", Task.FromResult<Result<IReadOnlyCollection<IClosingLightDeal>>>(new Ok<IReadOnlyCollection<IClosingLightDeal>>(history)))));
		// Runs the action inline, so work sent to the main thread is done by the time the call
		// returns.
		container.RegisterInstance(Stub.Of<IMainThreadDispatcher>(("RunAsyncOnMainThread", (Func<object[], object>)(args => { ((Action)args[0])(); return Task.CompletedTask; }))));
		// The exchanger returns the amount it is given, so the deposit profit equals the USD
		// profit here.
		container.RegisterInstance(Stub.Of<IDepositToUsdExchangerProvider>(("IsReady", true),
			("Value", Stub.Of<IDeferExchanger>(("CanExchange", true), ("Exchange", (Func<object[], object>)(args => args[0]))))));
		container.RegisterInstance(Stub.Of<IPromptReviewDialogService>(("Show", (Func<object[], object>)(args => shown.TrySetResult((PromptReviewParameters)args[0])))));
		container.RegisterInstance(Stub.Of<IPromptReviewPersistenceService>());
		container.RegisterInstance(Stub.Of<ILocalTimeService>(("LocalUtcNow", DateTime.UtcNow)));
		// Delays complete at once, so the daemon never waits in real time.
		container.RegisterInstance(Stub.Of<IDelayService>(("Delay", Task.CompletedTask)));
		container.RegisterInstance(Stub.Of<IPlatformKindProvider>(("IsAndroid", true)));
		// The profit setting is 30, and the closed trade of 40 is above it.
		container.RegisterInstance(Stub.Of<IBuildConfiguration>(("PromptReviewProfit", 30)));

		container.Resolve<IPromptReviewDaemon>();
		connected = true;
		// Becoming ready makes the daemon load the history, and the profitable trade in that
		// history prompts nothing.
		connectionChanged();
		Assert.False(shown.Task.IsCompleted);

		// A trade of 40 reported after sign-in is above 30, so the prompt is shown with 40 as its
		// USD profit.
		closed(Stub.Of<IClosingLightDeal>(("Id", 2L), ("NetProfit", 40m)));
		Assert.Equal(40m, (await shown.Task.WaitAsync(TimeSpan.FromSeconds(10))).ProfitInUsd);
	}
}
