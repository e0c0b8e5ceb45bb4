/*
 * Blotter entry describing one trading account by login number, with a live flag, deposit
 * currency, decimal leverage and account type.
 */
using Mobile.Domain.Account;

namespace Mobile.Domain.Blotter.Events
{
    public interface IAccountCreatedItem : IBlotterItem
    {
        long TraderLogin { get; }
        bool Live { get; }
        string DepositCurrency { get; }
        decimal Leverage { get; }
        AccountType TraderAccountType { get; }
    }
}
