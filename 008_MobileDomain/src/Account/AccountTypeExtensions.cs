/*
 * Maps account type enums to other forms: a domain account type to a localized display string, and
 * a settings-model account type to the arrangement types it allows. Both methods throw on any
 * value they do not list instead of returning a fallback.
 */
using Mobile.LocalizedStrings;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Account
{
    public static class AccountTypeExtensions
    {
        public static string ToLocalizedString(this AccountType accountType)
        {
            switch (accountType)
            {
                case AccountType.Hedged:
                    return MobileStrings.Hedging;
                case AccountType.Netted:
                    return MobileStrings.Netting;
                case AccountType.SpreadBetting:
                    return MobileStrings.TraderCredentials_SpreadBetting;
                default:
                    // Any other value, including an integer cast to AccountType outside the three
                    // listed members, throws instead of producing an empty label.
                    throw new ArgumentOutOfRangeException(nameof(accountType), accountType, null);
            }
        }

        /// <summary>
        /// Builds a new list on each call, so callers get their own copy holding one entry per
        /// allowed arrangement.
        /// </summary>
        public static IEnumerable<AccountArrangementType> ToAccountArrangementTypes(this Core.GuiSettings.Model.AccountCreation.AccountType accountType)
        {
            var accountArrangementTypes = new List<AccountArrangementType>();
            switch (accountType)
            {
                case Core.GuiSettings.Model.AccountCreation.AccountType.Hedging:
                    accountArrangementTypes.Add(AccountArrangementType.Hedging);
                    break;
                case Core.GuiSettings.Model.AccountCreation.AccountType.Netting:
                    accountArrangementTypes.Add(AccountArrangementType.Netting);
                    break;
                // The combined setting expands to two entries, Hedging first and then Netting.
                case Core.GuiSettings.Model.AccountCreation.AccountType.HedgingAndNetting:
                    accountArrangementTypes.Add(AccountArrangementType.Hedging);
                    accountArrangementTypes.Add(AccountArrangementType.Netting);
                    break;
                default:
                    // Unrecognized values throw here, so the returned list is never empty.
                    throw new ArgumentException();
            }
            return accountArrangementTypes;
        }
    }
}
