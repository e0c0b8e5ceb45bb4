/*
 * An account list item that also exposes the cTrader ID trader account, read on the main thread.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Accounts
{
    public interface ITradingAccountViewModel : ITradingAccountItemViewModel
    {
        ICIdTraderAccount CIdTraderAccountInMainThread { get; }
    }
}
