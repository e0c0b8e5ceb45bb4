/*
 * Gives the title text to show for a trader account.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Services;

public interface ICIdTraderAccountDisplayTextProvider
{
    string GetTitleText(ICIdTraderAccount account);
}
