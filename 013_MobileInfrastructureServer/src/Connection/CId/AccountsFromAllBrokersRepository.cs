/*
 * Keeps a collection of linked trader accounts keyed by CtidTraderAccountId, fed from two sources:
 * full list replies requested over the account communicator, and single-account update events
 * pushed by it. A full refresh removes accounts absent from the reply, updates existing ones in
 * place and adds new ones in one batch. Update events add, update or remove a single account and
 * are then re-raised to listeners. A balance refresh changes only the balances of accounts already
 * held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId;

/// <summary>
/// The trader accounts of every broker linked to the signed-in cTrader ID. The list is requested
/// each time the account connection becomes ready and kept up to date by the server's update
/// events; IsReady is true from the first received list until the connection is lost.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAccountsFromAllBrokersRepository))]
public sealed class AccountsFromAllBrokersRepository : ReadyStatusProviderBase, IAccountsFromAllBrokersRepository, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AccountsFromAllBrokersRepository));

    private readonly IRepositoryItemsDictionary<long, ICIdTraderAccount> _accounts;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ICIdTraderAccountTranslator _traderAccountTranslator;

    public AccountsFromAllBrokersRepository(
        ICIdCommunicator cIdCommunicator,
        ICIdTraderAccountTranslator traderAccountTranslator,
        IRepositoryItemsDictionaryFactory repositoryItemsDictionaryFactory)
        : base(ThreadKind.Unknown)
    {
        _cIdCommunicator = cIdCommunicator;
        _traderAccountTranslator = traderAccountTranslator;
        // The collection is keyed by CtidTraderAccountId, so ContainsKey, TryGetValue and
        // RemoveByKey all look accounts up by that id.
        _accounts = repositoryItemsDictionaryFactory.Create<long, ICIdTraderAccount>(a => a.CtidTraderAccountId);

        _cIdCommunicator.IsReadyChanged += OnCIdCommunicatorIsReadyChanged;
        // This callback stays registered until Dispose unregisters it.
        _cIdCommunicator.RegisterCallback<ProtoCHTraderAccountUpdateEvent>(OnTraderAccountUpdateEvent);

        // The connection may already be signed in before this repository is made.
        OnCIdCommunicatorIsReadyChanged();
    }

    public IRepositoryItems<ICIdTraderAccount> AllLinkedAccounts => _accounts;

    public event Action<ProtoCHTraderAccountUpdateEvent> TraderAccountUpdateEventProcessed;

    public async Task RequestsAccountsUpdatingAsync(IPublicCancellationToken cancellationToken)
    {
        // A null reply means the request failed. In that case the collection and IsReady are left
        // as they were, so previously held accounts remain.
        var accounts = await RequestAccountsAsync(cancellationToken);

        if (accounts == null)
        {
            return;
        }

        var receivedIds = new HashSet<long>(accounts.Select(a => a.CtidTraderAccountId));
        // Example: with held ids {1,2,3} and reply ids {2,3,4}, account 1 is removed here,
        // accounts 2 and 3 are updated in place below, and account 4 is added in the batch.
        var removed = _accounts.Where(a => !receivedIds.Contains(a.CtidTraderAccountId)).ToArray();

        if (removed.Length > 0)
        {
            _accounts.RemoveRange(removed);
        }

        // The new accounts come in as one batch, so that whoever reads the list on its change sees it whole.
        var added = accounts.Where(account => !_accounts.ContainsKey(account.CtidTraderAccountId)).ToArray();
        // Existing accounts are updated through their own UpdateFrom rather than replaced, so the
        // same object instances stay in the collection.
        foreach (var account in accounts.Except(added))
        {
            AddOrUpdate(account);
        }

        _accounts.AddRange(added);
        // IsReady is set only after a full successful refresh. A failed refresh never makes the
        // repository ready.
        IsReady = true;
    }

    public async Task RequestBalanceUpdatingAsync(IPublicCancellationToken cancellationToken)
    {
        var accounts = await RequestAccountsAsync(cancellationToken);

        if (accounts == null)
        {
            return;
        }

        foreach (var account in accounts)
        {
            // Accounts not yet held are skipped. New accounts enter only through a full refresh or
            // an update event.
            if (_accounts.TryGetValue(account.CtidTraderAccountId, out var existing))
            {
                existing.UpdateBalance(account.Balance);
            }
        }
    }

    private async Task<IReadOnlyCollection<ICIdTraderAccount>> RequestAccountsAsync(IPublicCancellationToken cancellationToken)
    {
        var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHCtidTraderAccountListRes>(new ProtoCHCtidTraderAccountListReq(), cancellationToken);

        if (!result.Succeed)
        {
            _logger.Info("Failed to receive trader account list. Reason: " + result.Error?.Description);
            return null;
        }

        // Each proto account goes through the translator. The result is materialized to an array
        // so callers can enumerate it more than once.
        return result.Response.CtidTraderAccount.Select(_traderAccountTranslator.ToDomain).ToArray();
    }

    private void AddOrUpdate(ICIdTraderAccount account)
    {
        if (_accounts.TryGetValue(account.CtidTraderAccountId, out var existing))
        {
            existing.UpdateFrom(account, persistTraderToken: false);
        }
        else
        {
            _accounts.Add(account);
        }
    }

    private void OnTraderAccountUpdateEvent(ProtoCHTraderAccountUpdateEvent updateEvent, string clientMsgId)
    {
        // An event without an account still reaches TraderAccountUpdateEventProcessed listeners;
        // it just leaves the collection unchanged.
        if (updateEvent.CtidTraderAccount != null)
        {
            var account = _traderAccountTranslator.ToDomain(updateEvent.CtidTraderAccount);

            // Every action other than Removed is treated as add-or-update.
            if (updateEvent.Action == ProtoCHTraderAccountUpdateAction.Removed)
            {
                _accounts.RemoveByKey(account.CtidTraderAccountId);
            }
            else
            {
                AddOrUpdate(account);
            }
        }

        TraderAccountUpdateEventProcessed.Raise(updateEvent);
    }

    private void OnCIdCommunicatorIsReadyChanged()
    {
        // Losing the connection clears readiness at once but keeps the held accounts.
        if (!_cIdCommunicator.IsReady)
        {
            IsReady = false;
            return;
        }

        // The refresh is started without cancellation or awaiting. A thrown fault is only logged,
        // and a failed reply simply leaves the state unchanged.
        RequestsAccountsUpdatingAsync(PublicCancellationToken.None).ContinueWith(
            t => _logger.Error(t.Exception, "Failed to update trader accounts"),
            TaskContinuationOptions.OnlyOnFaulted);
    }

    public void Dispose()
    {
        _cIdCommunicator.IsReadyChanged -= OnCIdCommunicatorIsReadyChanged;
        _cIdCommunicator.UnregisterCallback<ProtoCHTraderAccountUpdateEvent>(OnTraderAccountUpdateEvent);
    }
}
