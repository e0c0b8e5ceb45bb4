/*
 * Runs the review prompt from start to finish. It pushes a PromptReviewDialogViewModel sharing a
 * completion source with this service and awaits the button the dialog completes it with. Only
 * Accept counts as opening the store: the redirect moment is stored and the store's rating page is
 * requested. Whatever the answer, exactly one PromptReviewShownEvent is tracked with the profit
 * and that flag. Because Show is async void, the caller continues at the first await, before the
 * user answers.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application;
using Mobile.Domain.PromptReview;
using Mobile.Domain.Time;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.PromptReview;

/// <summary>
/// Shows the review prompt. Rate notes the redirect date and opens the app's rating page in the
/// store; either answer is tracked with the profit and whether the store was opened.
/// </summary>
[Export(typeof(IPromptReviewDialogService))]
public class PromptReviewDialogService : IPromptReviewDialogService
{
    private readonly IAnalyticService _analyticService;
    private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
    private readonly ILocalTimeService _localTimeService;
    private readonly INavigationService _navigationService;
    private readonly IPlatformStoreService _platformStoreService;
    private readonly IPromptReviewPersistenceService _promptReviewPersistenceService;

    public PromptReviewDialogService(INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IPlatformStoreService platformStoreService, IPromptReviewPersistenceService promptReviewPersistenceService,
        ILocalTimeService localTimeService, IAnalyticService analyticService)
    {
        _navigationService = navigationService;
        _asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
        _platformStoreService = platformStoreService;
        _promptReviewPersistenceService = promptReviewPersistenceService;
        _localTimeService = localTimeService;
        _analyticService = analyticService;
    }

    public async void Show(PromptReviewParameters parameters)
    {
        // RunContinuationsAsynchronously keeps the remainder of Show from running inline inside
        // the dialog's call that completes the source.
        var completion = new TaskCompletionSource<DialogButton>(TaskCreationOptions.RunContinuationsAsynchronously);
        _navigationService.Push(new PromptReviewDialogViewModel(completion, parameters.ProfitInUsd, _navigationService, _asyncMobileRelayCommandFactory));
        // Any button other than Accept, such as the Cancel that Later answers with, leaves
        // reviewOpened false.
        var reviewOpened = await completion.Task == DialogButton.Accept;
        if (reviewOpened)
        {
            // The redirect moment is recorded before the store page is requested, and it uses
            // LocalUtcNow from the local time service.
            _promptReviewPersistenceService.AddRedirectDate(_localTimeService.LocalUtcNow);
            _platformStoreService.TryGoToApplicationRatingPage();
        }

        // Runs on both branches, so every completed prompt is tracked exactly once.
        _analyticService.Track(new PromptReviewShownEvent(parameters.ProfitInUsd, reviewOpened));
    }
}
