/*
 * A constructor subscription to the loader's IsReadyChanged drives everything: a ready loader
 * starts the singular load operation, and a lost connection cancels it and clears readiness. The
 * nickname and invite link given to AttributeWithLink are stored first, so they survive until a
 * load picks them up. That may be the current connection or a later one. LoadAsync decides between
 * attribution and a plain sponsor query, records success in a flag and raises IsReady.
 * TryWaitForSponsorInfoLoading sleeps on the Ready event and then reads that flag.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Partner;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

/// <summary>
/// Holds the sponsor (introducing partner) of the signed-in user. Each time the cTrader ID connection
/// becomes ready it loads the sponsor: when an invite link is waiting (AttributeWithLink) the user is
/// first attributed to its partner, which answers with the sponsor; otherwise the current sponsor is
/// asked for. Ready once a load has finished, whatever its outcome; not ready while disconnected.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISponsorInfoRepository))]
public sealed class SponsorInfoRepository : ReadyStatusProviderBase, ISponsorInfoRepository, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SponsorInfoRepository));

    private readonly IAttributeRequester _attributeRequester;
    private readonly ICTraderIBParametersStorage _cTraderIBParametersStorage;
    private readonly ISingularAsyncOperation _loadOperation;
    private readonly IMySponsorLoader _mySponsorLoader;
    /// <summary>
    /// Outcome of the latest load that ran to the end. A failed load sets it false but keeps the
    /// previous SponsorInfo.
    /// </summary>
    private bool _lastLoadSucceeded;

    public SponsorInfoRepository(IMySponsorLoader mySponsorLoader,
                                 IAttributeRequester attributeRequester,
                                 ICTraderIBParametersStorage cTraderIBParametersStorage,
                                 ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
        _mySponsorLoader = mySponsorLoader;
        _attributeRequester = attributeRequester;
        _cTraderIBParametersStorage = cTraderIBParametersStorage;
        _loadOperation = singularAsyncOperationFactory.Create(nameof(SponsorInfoRepository), LoadAsync);

        _mySponsorLoader.IsReadyChanged += OnLoaderIsReadyChanged;
        // Called once directly so a loader that is already ready starts the first load. The event
        // alone only reports later changes.
        OnLoaderIsReadyChanged();
    }

    public ISponsorInfo SponsorInfo { get; private set; }

    /// <summary>
    /// Each redirect flag is false while SponsorInfo is null, unavailable, has no settings or has
    /// an empty referral link, so callers need no null checks.
    /// </summary>
    public bool UseReferralLinkForLiveAccountCreate => HasReferralLink && SponsorInfo.SponsorSettings.LiveAccountCreationRedirect;

    public bool UseReferralLinkForDemoAccountCreate => HasReferralLink && SponsorInfo.SponsorSettings.DemoAccountCreationRedirect;

    public bool UseReferralLinkForDeposit => HasReferralLink && SponsorInfo.SponsorSettings.DepositRedirect;

    public bool UseReferralLinkForWithdrawal => HasReferralLink && SponsorInfo.SponsorSettings.WithdrawalRedirect;

    /// <summary>
    /// A redirect flag counts only for an available sponsor with settings and a referral link.
    /// </summary>
    private bool HasReferralLink => SponsorInfo is { IsAvailable: true, SponsorSettings: not null } sponsorInfo
                                    && sponsorInfo.BrokerReferralLink.HasChars();

    public event Action SponsorInfoChanged;

    public void AttributeWithLink(string nickname, string inviteLink)
    {
        // Without a nickname nothing is stored and no load starts. The invite link alone is
        // ignored, because LoadAsync only attributes when a nickname is stored.
        if (string.IsNullOrEmpty(nickname))
        {
            return;
        }

        _cTraderIBParametersStorage.SetNicknameParameter(nickname);
        _cTraderIBParametersStorage.SetInviteLink(inviteLink);

        // Attributed at once when connected; otherwise on the next connection.
        if (_mySponsorLoader.IsReady)
        {
            // Readiness is cleared before starting, so a TryWaitForSponsorInfoLoading call made
            // now waits for this attribution instead of returning the previous outcome.
            IsReady = false;
            _loadOperation.Start();
        }
    }

    public async Task<bool> TryWaitForSponsorInfoLoading(IPublicCancellationToken cancellationToken)
    {
        if (!IsReady)
        {
            // RunContinuationsAsynchronously keeps the awaiting code from running inside the Ready
            // or Canceled event handler.
            var loaded = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action onReady = () => loaded.TrySetResult(true);
            Action onCanceled = () => loaded.TrySetResult(false);
            Ready += onReady;
            cancellationToken.Canceled += onCanceled;
            try
            {
                // Cancellation is checked after subscribing, so a token canceled before the
                // handler was attached still returns false instead of waiting forever.
                if (cancellationToken.IsCanceled || !await loaded.Task)
                {
                    return false;
                }
            }
            finally
            {
                // Handlers are removed on every path, so repeated waits do not pile up
                // subscriptions.
                Ready -= onReady;
                cancellationToken.Canceled -= onCanceled;
            }
        }

        // Also reached at once when already ready. For example, after a failed load IsReady is
        // true but this returns false.
        return _lastLoadSucceeded;
    }

    public void Dispose()
    {
        _mySponsorLoader.IsReadyChanged -= OnLoaderIsReadyChanged;
        _loadOperation.Dispose();
    }

    private void OnLoaderIsReadyChanged()
    {
        if (_mySponsorLoader.IsReady)
        {
            _loadOperation.Start();
        }
        else
        {
            // The canceled run's late result is dropped by the IsCanceled check in LoadAsync.
            // SponsorInfo keeps its last value, and waiters sleep until a later connection
            // finishes a load.
            _loadOperation.Cancel();
            IsReady = false;
        }
    }

    private async Task LoadAsync(IPublicCancellationToken cancellationToken)
    {
        var nickname = _cTraderIBParametersStorage.Nickname;
        var inviteLink = _cTraderIBParametersStorage.InviteLink;
        // A stored nickname selects attribution. The invite link is sent as stored, and may be
        // null.
        var attributes = nickname.HasChars();

        var result = attributes
            ? await _attributeRequester.RequestAttributeAsync(nickname, inviteLink, cancellationToken)
            : await _mySponsorLoader.LoadAsync(cancellationToken);

        // A canceled run leaves IsReady, the stored link and SponsorInfo untouched, so the next
        // start repeats the same request.
        if (cancellationToken.IsCanceled)
        {
            return;
        }

        if (result is Ok<ISponsorInfo> ok)
        {
            if (attributes)
            {
                // The link has been used: it is not sent again on the next connection.
                _cTraderIBParametersStorage.SetNicknameParameter(null);
                _cTraderIBParametersStorage.SetInviteLink(null);
            }

            _lastLoadSucceeded = true;
            SetSponsorInfo(ok.Value);
        }
        else
        {
            // A null result logs an empty type name.
            _logger.Info($"Sponsor info is not loaded: {result?.GetType().Name}");
            _lastLoadSucceeded = false;
        }

        // Set after success and failure alike, so waiters wake once any non-canceled load ends.
        IsReady = true;
    }

    private void SetSponsorInfo(ISponsorInfo sponsorInfo)
    {
        // object.Equals handles a null current value and otherwise uses the sponsor type's own
        // equality. SponsorInfoChanged fires only when the value differs.
        if (Equals(SponsorInfo, sponsorInfo))
        {
            return;
        }

        SponsorInfo = sponsorInfo;
        SponsorInfoChanged.Raise();
    }
}
