using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Account
{
    public partial class CidTraderAccountsPersistenceService
    {
        /// <summary>
        /// The accounts last written, in the order they were written; none before the first write.
        /// </summary>
        public IReadOnlyList<ICIdTraderAccount> ReadAccounts()
        {
            return _cidTraderAccountsMementoLazy.Value.Accounts
                .Select(_cIdTraderAccountMementoTranslator.Translate)
                .ToList();
        }

        /// <summary>
        /// Replaces the stored accounts; they reach the disk with the next save of the mementoes.
        /// </summary>
        public void WriteAccounts(IEnumerable<ICIdTraderAccount> accounts)
        {
            _cidTraderAccountsMementoLazy.Value.Accounts = accounts
                .Select(_cIdTraderAccountMementoTranslator.Translate)
                .ToList();
        }
    }
}
