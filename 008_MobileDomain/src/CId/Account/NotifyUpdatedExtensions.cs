/*
 * Re-raises an account's parameterless Updated event as UpdatedWithSender, passing the account
 * along, so one handler can serve several accounts. The wrapper subscribes when built and
 * unsubscribes only in Dispose. Each AsUpdatedWithSender call makes a new, separate subscription.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.Account;

public sealed class NotifyUpdatedWithSenderWrapper : IDisposable
{
    private readonly ICIdTraderAccount _cidTraderAccount;

    public NotifyUpdatedWithSenderWrapper(ICIdTraderAccount cidTraderAccount)
    {
        _cidTraderAccount = cidTraderAccount;
        _cidTraderAccount.Updated += OnUpdated;
    }

    public event Action<ICIdTraderAccount>? UpdatedWithSender;

    private void OnUpdated() => UpdatedWithSender.Raise(_cidTraderAccount);

    public void Dispose()
    {
        _cidTraderAccount.Updated -= OnUpdated;
    }
}

public static class NotifyUpdatedExtensions
{
    public static NotifyUpdatedWithSenderWrapper AsUpdatedWithSender(this ICIdTraderAccount cidTraderAccount)
    {
        return new NotifyUpdatedWithSenderWrapper(cidTraderAccount);
    }
}
