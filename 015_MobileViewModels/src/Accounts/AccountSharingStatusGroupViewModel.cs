/*
 * Provides the heading for a group of accounts that share one sharing status. The status is fixed
 * when the object is built, and Title maps it to a localized string each time it is read.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Accounts
{
    [Export(InstanceKind.PerDependency, ExportedTypes = new[] {typeof(IAccountSharingStatusGroupViewModel)})]
    public class AccountSharingStatusGroupViewModel : ViewModel, IAccountSharingStatusGroupViewModel
    {
        private readonly AccountSharingStatus _accountSharingStatus;

        public AccountSharingStatusGroupViewModel(AccountSharingStatus accountSharingStatus)
        {
            _accountSharingStatus = accountSharingStatus;
        }

        public string Title
        {
            get
            {
                switch (_accountSharingStatus)
                {
                    // Accounts that are not shared get an empty heading, not a localized one.
                    case AccountSharingStatus.NotShared:
                        return string.Empty;

                    case AccountSharingStatus.SharedWithMe:
                        return MobileStrings.AccountsSharedWithMe;

                    case AccountSharingStatus.SharedByMe:
                        return MobileStrings.AccountsSharedByMe;

                    // Any status value other than the three handled here makes reading Title
                    // throw, so a new status member needs its own case.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
