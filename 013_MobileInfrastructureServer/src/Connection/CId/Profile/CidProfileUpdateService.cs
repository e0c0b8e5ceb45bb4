/*
 * Writes single fields of the account profile through the shared communicator. Each call sends a
 * ProtoCIDChangeCtidProfileReq with only that field set and waits at most the class timeout for
 * ProtoCIDChangeCtidProfileRes. Readiness comes from the communicator through ReadyStatusWrapper.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Connection.CId.Profile;

/// <summary>
/// Saves the user's preferred language and time offset in the cTrader ID profile; ready while the account
/// connection is.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICidProfileUpdateService))]
public class CidProfileUpdateService : ReadyStatusWrapper, ICidProfileUpdateService
{
    private static readonly TimeSpan Timeout = 30.Seconds();

    private readonly ICIdCommunicator _cIdCommunicator;

    public CidProfileUpdateService(ICIdCommunicator cIdCommunicator) : base(cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
    }

    public async Task<bool> SavePreferredLanguageToCidAsync(string languageTwoLetterCode, IPublicCancellationToken cancellationToken)
    {
        // The language result is awaited, and only its success flag is returned; the error detail
        // is dropped.
        var result = await _cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoCIDChangeCtidProfileRes>(
            new ProtoCIDChangeCtidProfileReq { PreferredLanguage = languageTwoLetterCode }, Timeout, cancellationToken);
        return result.Succeed;
    }

    public void SaveUserTimezoneShiftAsync(TimeSpan timezoneShift, IPublicCancellationToken cancellationToken)
    {
        // This is fire-and-forget despite the name: the method returns before the reply arrives,
        // so the caller never learns the outcome. The shift travels as whole milliseconds; for
        // example, 5 h 30 min becomes 19,800,000, and the cast cuts off any fraction of a
        // millisecond.
        _cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoCIDChangeCtidProfileRes>(
            new ProtoCIDChangeCtidProfileReq { TimezoneShift = (long)timezoneShift.TotalMilliseconds }, Timeout, cancellationToken).IgnoreResult();
    }
}
