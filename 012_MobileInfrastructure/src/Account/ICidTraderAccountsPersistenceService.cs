using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Account
{
    /// <summary>
    /// Reads and writes the trader accounts kept between launches for auto-login.
    /// </summary>
    public interface ICidTraderAccountsPersistenceService
    {
        IReadOnlyList<ICIdTraderAccount> ReadAccounts();

        void WriteAccounts(IEnumerable<ICIdTraderAccount> accounts);
    }
}
