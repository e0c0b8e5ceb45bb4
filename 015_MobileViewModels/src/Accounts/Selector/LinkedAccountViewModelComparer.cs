/*
 * Orders linked-account view models for the account selector. Accounts of the last logged-in
 * broker come first, then accounts are ordered by broker title and icon type, named accounts come
 * before unnamed ones, and ties fall to the ordinal title. The criteria are tried in that order
 * and the first non-zero result decides. CompareNotNullValues leaves comparisons involving null to
 * the base class.
 */
using System;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Services;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Accounts.Selector
{
    [Export(typeof(ILinkedAccountViewModelComparer))]
    public class LinkedAccountViewModelComparer : ItemsComparerBase<ILinkedAccountViewModel>, ILinkedAccountViewModelComparer
    {
        private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;

        public LinkedAccountViewModelComparer(ILastLoggedInUserInformationService lastLoggedInUserInformationService)
        {
            _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
        }

        protected override int CompareNotNullValues(ILinkedAccountViewModel x, ILinkedAccountViewModel y)
        {
            if (TryCompare(IsCurrentBroker, x, y, out var compareResult))
                return compareResult;

            if (TryCompare(x.Account.NotNull().BrokerTitle, y.Account.NotNull().BrokerTitle, out compareResult))
                return compareResult;

            if (TryCompare(x.IconType, y.IconType, out compareResult))
                return compareResult;

            if (TryCompare(account => account.HasName, x, y, out compareResult))
                return compareResult;

            // Ordinal comparison, so the final tie-break does not depend on the current culture.
            return string.CompareOrdinal(x.Title, y.Title);
        }

        /// <summary>
        /// Compares right to left so true sorts first. If the left result is true and the right is
        /// false, false.CompareTo(true) is -1 and the left account comes first.
        /// </summary>
        private static bool TryCompare(Func<ILinkedAccountViewModel, bool> predicate, ILinkedAccountViewModel leftAccount,
            ILinkedAccountViewModel rightAccount, out int compareResult)
        {
            bool leftResult = predicate(leftAccount);
            bool rightResult = predicate(rightAccount);
            compareResult = rightResult.CompareTo(leftResult);

            return compareResult != 0;
        }

        /// <summary>
        /// Delegates to the left value's IComparable ordering and reports whether the two values
        /// differ.
        /// </summary>
        private static bool TryCompare(IComparable left, IComparable right, out int compareResult)
        {
            compareResult = left.CompareTo(right);
            return compareResult != 0;
        }

        private bool IsCurrentBroker(ILinkedAccountViewModel account)
        {
            // An account belongs to the current broker when its broker title equals the title
            // stored for the last logged-in user.
            return _lastLoggedInUserInformationService.BrokerTitle == account.Account.NotNull().BrokerTitle;
        }
    }
}
