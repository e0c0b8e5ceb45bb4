/*
 * Fetches a partner id for a nickname through IPartnerIdRequester and stores it in the IB
 * parameters storage, together with the time of the fetch. IsReady is false while a fetch runs and
 * true otherwise. StartLoadPartnerIdAsync uses a private token owned by this loader, which Dispose
 * cancels. TryLoadPartnerIdAsync takes the caller's token instead.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Partner;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

[Export(typeof(IPartnerIdLoader))]
public class PartnerIdLoader : ReadyStatusProviderBase, IPartnerIdLoader
{
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly ICTraderIBParametersStorage _cTraderIBParametersStorage;
    private readonly IPartnerIdRequester _partnerIdRequester;

    public PartnerIdLoader(ICTraderIBParametersStorage cTraderIBParametersStorage, IPartnerIdRequester partnerIdRequester, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _cTraderIBParametersStorage = cTraderIBParametersStorage;
        _partnerIdRequester = partnerIdRequester;
        _cancellationToken = privateCancellationTokenFactory.Create();
        IsReady = true;
    }

    public async Task StartLoadPartnerIdAsync(string nickname)
    {
        if (string.IsNullOrEmpty(nickname))
        {
            return;
        }

        await TryLoadPartnerIdAsync(nickname, _cancellationToken.PublicToken);
    }

    public async Task<bool> TryLoadPartnerIdAsync(string nickname, IPublicCancellationToken cancellationToken)
    {
        // Null or empty nicknames return false before readiness changes or any request is made.
        if (string.IsNullOrEmpty(nickname))
        {
            return false;
        }

        IsReady = false;
        var result = await _partnerIdRequester.RequestPartnerIdAsync(nickname, cancellationToken).HandleCancellation();
        // Any result other than Ok<string>, such as SocialNotAvailable, SocialTimedOutResult or
        // Error, leaves the stored partner id unchanged.
        if (result is not Ok<string> okPartnerIdResult)
        {
            IsReady = true;

            return false;
        }

        _cTraderIBParametersStorage.SetPartnerId(okPartnerIdResult.Value);
        // The timestamp is UTC Unix time in milliseconds.
        _cTraderIBParametersStorage.SetPartnerIdRequestTimestamp((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        IsReady = true;

        return true;
    }

    public void Dispose()
    {
        _cancellationToken.Cancel();
    }
}
