/*
 * Immutable blotter entry for a created trading account. The base class keeps the shared id, time
 * and analytic type, and the account details are read-only properties.
 */
namespace Mobile.Domain.Blotter.Events;

using Account;

public class AccountCreatedItem : BlotterItemBase, IAccountCreatedItem
{
    /// <summary>
    /// The Events prefix is needed because, inside this class, the bare name BlotterItemType
    /// resolves to this static field rather than the enum.
    /// </summary>
    public static readonly BlotterItemType BlotterItemType = Events.BlotterItemType.AccountCreated;

    public AccountCreatedItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        long traderLogin, bool live, string depositCurrency, decimal leverage,
        AccountType traderAccountType)
        : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        TraderLogin = traderLogin;
        Live = live;
        DepositCurrency = depositCurrency;
        Leverage = leverage;
        TraderAccountType = traderAccountType;
    }

    public long TraderLogin { get; }
    public bool Live { get; }
    public string DepositCurrency { get; }
    public decimal Leverage { get; }
    public AccountType TraderAccountType { get; }
}
