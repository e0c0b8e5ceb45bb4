using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Services;

/// <summary>
/// An account is titled by the name its owner gave it, or by its login when it has none.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICIdTraderAccountDisplayTextProvider))]
public sealed class CIdTraderAccountDisplayTextProvider : ICIdTraderAccountDisplayTextProvider
{
    public string GetTitleText(ICIdTraderAccount account)
    {
        return account.AccountName.HasChars() ? account.AccountName : account.TraderLogin.ToString();
    }
}
