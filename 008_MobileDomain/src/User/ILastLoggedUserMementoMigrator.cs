/*
 * One call that takes a user's accounts and the user id.
 */
using System.Collections.Generic;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.User
{
    public interface ILastLoggedUserMementoMigrator
    {
        void MigrateToCidReaderAccountIdMementoIfNeeded(
            IEnumerable<ICIdTraderAccount> accounts,
            long userId);
    }
}
