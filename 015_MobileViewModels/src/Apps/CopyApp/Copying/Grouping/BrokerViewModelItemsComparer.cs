/*
 * Orders the parent account view models inside a broker group: live accounts come first, then
 * accounts are ordered by account name, then by trader login. Each key is used only when the
 * earlier ones tie.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping
{
    [Export(InstanceKind.SingleInstance, typeof(IBrokerViewModelItemsComparer))]
    public sealed class BrokerViewModelItemsComparer : IBrokerViewModelItemsComparer
    {
        public int Compare(IExpandableParentAccountViewModel left, IExpandableParentAccountViewModel right)
        {
            // Both arguments must be non-null; the exception carries no parameter name.
            if (left == null || right == null) { throw new ArgumentNullException(); }

            var isLiveCompareResult = CompareIsLive(left, right);
            if (isLiveCompareResult != 0)
            {
                return isLiveCompareResult;
            }

            var compareAccountNameResult = CompareAccountName(left, right);
            if (compareAccountNameResult != 0)
            {
                return compareAccountNameResult;
            }

            return CompareLogin(left, right);
        }

        private static int CompareIsLive(
            IExpandableParentAccountViewModel left,
            IExpandableParentAccountViewModel right)
        {
            var leftIsLive = left.AccountViewModel.Account.IsLive;
            var rightIsLive = right.AccountViewModel.Account.IsLive;

            if (leftIsLive == rightIsLive)
            {
                return 0;
            }

            // For example, a live left and a non-live right give -1, placing the live account
            // first; the reverse gives 1.
            return leftIsLive && !rightIsLive ? -1 : 1;
        }

        private static int CompareLogin(IExpandableParentAccountViewModel left,
            IExpandableParentAccountViewModel right)
        {
            var leftLogin = left.AccountViewModel.Account.TraderLogin;
            var rightAccountName = right.AccountViewModel.Account.TraderLogin;
            // Last tie-breaker, reached only when liveness and names both tie; it uses the login's
            // own CompareTo.
            return leftLogin.CompareTo(rightAccountName);
        }

        private static int CompareAccountName(
            IExpandableParentAccountViewModel left,
            IExpandableParentAccountViewModel right)
        {
            var leftAccountName = left.AccountViewModel.Account.AccountName;
            var rightAccountName = right.AccountViewModel.Account.AccountName;

            // Null and empty names both count as missing and sort after any present name, so a
            // missing left name with a named right gives 1.
            var isLeftNameNull = string.IsNullOrEmpty(leftAccountName);
            var isRightNameNull = string.IsNullOrEmpty(rightAccountName);
            if (isLeftNameNull && !isRightNameNull)
            {
                return 1;
            }

            if (!isLeftNameNull && isRightNameNull)
            {
                return -1;
            }

            // When both names are present, or both are missing, ordinal comparison decides. For
            // example, "Alpha" comes before "alpha" because uppercase letters have lower character
            // codes.
            return string.Compare(leftAccountName, rightAccountName, StringComparison.Ordinal);
        }
    }
}
