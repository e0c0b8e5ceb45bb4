/*
 * Decides whether to show an app-review prompt after a deal closes. Each deal raised by the light
 * deal repository waits for the deposit-to-USD exchanger and then passes gates in this order: the
 * exchanger can exchange, at least 30 days have passed since the last prompt, fewer than three
 * store redirects fell within the last year (checked only off Android), and the USD net profit is
 * above the configured threshold. When all gates pass, the shown time is saved, the code waits
 * five seconds, and then the dialog is shown. Dispose unsubscribes, cancels the private token and
 * disposes the exchanger provider.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.PromptReview;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Time;
using Mobile.Domain.Trading.Deals;
using Mobile.ViewModels.Dialogs.PromptReview;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.PromptReview;

[Export(typeof(IPromptReviewDaemon))]
public class PromptReviewDaemon:IPromptReviewDaemon
{
    private const int DelayBeforeShowingPromptReviewDialogInMilliseconds = 5000;
    private const int DaysInYear = 365;
    /// <summary>
    /// A month is treated as a flat 30 days when spacing prompts.
    /// </summary>
    private const int DaysInMonth = 30;
    private const int AllowedAmountOfRedirectsDuringYear = 3;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PromptReviewDaemon");

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IDelayService _delayService;
    private readonly IDepositToUsdExchangerProvider _depositToUsdExchangerProvider;
    private readonly ILightDealRepository _lightDealRepository;
    private readonly ILocalTimeService _localTimeService;
    private readonly IPlatformKindProvider _platformKindProvider;
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private readonly IPromptReviewDialogService _promptReviewDialogService;
    private readonly IPromptReviewPersistenceService _promptReviewPersistenceService;

    public PromptReviewDaemon(ILightDealRepository lightDealRepository,
        Func<IDepositToUsdExchangerProvider> depositToUsdExchangerProviderFactory,
        IPromptReviewDialogService promptReviewDialogService,
        IPromptReviewPersistenceService promptReviewPersistenceService,
        ILocalTimeService localTimeService,
        IDelayService delayService,
        IPlatformKindProvider platformKindProvider,
        IBuildConfiguration buildConfiguration,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _lightDealRepository = lightDealRepository;
        _promptReviewDialogService = promptReviewDialogService;
        _promptReviewPersistenceService = promptReviewPersistenceService;
        _localTimeService = localTimeService;
        _delayService = delayService;
        _platformKindProvider = platformKindProvider;
        _buildConfiguration = buildConfiguration;
        // The subscription starts here, so the daemon reacts to deals as soon as it is
        // constructed.
        _lightDealRepository.Received += OnDealReceived;
        _privateCancellationToken = privateCancellationTokenFactory.Create();
        // The provider comes from a factory and is owned by this daemon, which disposes it in
        // Dispose.
        _depositToUsdExchangerProvider = depositToUsdExchangerProviderFactory();
    }

    private async void OnDealReceived(IClosingLightDeal deal)
    {
        // The wait uses the private token that Dispose cancels.
        await _depositToUsdExchangerProvider.ReadyAsync(_privateCancellationToken.PublicToken);
        IDeferExchanger? exchanger = _depositToUsdExchangerProvider.Value;
        if ((exchanger is null) || !exchanger.CanExchange)
        {
            _logger.Info("Prompt review is not shown because deferExchanger can not exchange");
            return;
        }

        // Both Check methods return true when the prompt must be blocked.
        if (CheckDaysFromLastPromptReviewDialog())
        {
            _logger.Info("Prompt review is not shown because count of days from last dialog is less than threshold");
            return;
        }

        if (CheckCountOfRedirectsToStoreDuringYearIfNeeded())
        {
            _logger.Info("Prompt review is not shown because count of redirects to store is more than threshold");
            return;
        }

        var netProfit = deal.NetProfit;
        var netProfitInUsd = exchanger.Exchange(netProfit);

        // The profit must be strictly above the threshold. For example, with a threshold of 50, a
        // profit of exactly 50 USD does not show the prompt.
        if (netProfitInUsd <= (decimal)_buildConfiguration.PromptReviewProfit)
        {
            _logger.Info($"Prompt review is not shown because profit in usd is less than threshold, netProfitInUsd: {netProfitInUsd}");
            return;
        }

        // The time is saved before the five-second delay, so the 30-day window starts when the
        // decision is made.
        _promptReviewPersistenceService.LastPromptReviewDialogShown = _localTimeService.LocalUtcNow;

        await _delayService.Delay(DelayBeforeShowingPromptReviewDialogInMilliseconds);

        _logger.Info("Prompt review dialog is shown");
        _promptReviewDialogService.Show(new PromptReviewParameters(netProfitInUsd));
    }

    private bool CheckCountOfRedirectsToStoreDuringYearIfNeeded()
    {
        // Android skips this limit completely. With fewer than three stored dates, the limit
        // cannot have been reached.
        if (_platformKindProvider.IsAndroid || (_promptReviewPersistenceService.RedirectToStoreDates.Count < AllowedAmountOfRedirectsDuringYear))
        {
            return false;
        }

        var datesOrderedByNewest = _promptReviewPersistenceService.RedirectToStoreDates.OrderByDescending(dates => dates);
        // Takes the third-newest redirect. For redirects 10, 100, 200 and 400 days ago, this is
        // the one 200 days ago, and since 200 ≤ 365 the prompt is blocked. For 10, 100 and 370
        // days ago, it is not blocked.
        var oldestOfLatestDates = datesOrderedByNewest.Take(AllowedAmountOfRedirectsDuringYear).Last();

        // TimeSpan.Days counts whole days and drops the rest, and the comparison includes 365.
        return (_localTimeService.LocalUtcNow - oldestOfLatestDates).Days <= DaysInYear;
    }

    private bool CheckDaysFromLastPromptReviewDialog()
    {
        if (!_promptReviewPersistenceService.LastPromptReviewDialogShown.HasValue)
        {
            return false;
        }

        // For example, a prompt shown 29 days and 23 hours ago gives Days 29 and blocks. At 30
        // full days, the prompt is allowed again.
        return (_localTimeService.LocalUtcNow - _promptReviewPersistenceService.LastPromptReviewDialogShown.Value).Days < DaysInMonth;
    }

    public void Dispose()
    {
        _lightDealRepository.Received -= OnDealReceived;
        _privateCancellationToken.Cancel();
        _depositToUsdExchangerProvider.Dispose();
    }
}
