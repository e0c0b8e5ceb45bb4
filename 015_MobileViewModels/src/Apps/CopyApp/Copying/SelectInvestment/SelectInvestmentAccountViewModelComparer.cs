/*
 * Orders follower account rows within one broker. Live accounts come first, then accounts with a
 * name ahead of unnamed ones, then by name, then by trader login. Each step decides only when the
 * step before it returned 0.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.Factory, typeof(ISelectInvestmentAccountViewModelComparer))]
public sealed class SelectInvestmentAccountViewModelComparer : ISelectInvestmentAccountViewModelComparer
{
    public int Compare(ISelectInvestmentAccountViewModel left, ISelectInvestmentAccountViewModel right)
    {
        // Null rows throw instead of being sorted to either end.
        if (left == null || right == null)
        {
            throw new ArgumentNullException();
        }

        var isLiveDifference = CompareIsLive(left, right);
        if (isLiveDifference != 0)
        {
            return isLiveDifference;
        }

        var accountNameResult = CompareAccountName(left, right);
        if (accountNameResult != 0)
        {
            return accountNameResult;
        }

        return CompareLogin(left, right);
    }

    private static int CompareIsLive(ISelectInvestmentAccountViewModel left, ISelectInvestmentAccountViewModel right)
    {
        var leftValue = left.AccountViewModel.Account.IsLive;
        var rightValue = right.AccountViewModel.Account.IsLive;

        if (leftValue == rightValue)
        {
            return 0;
        }

        // The values differ here, so either condition means left is not live and right is, and
        // left goes after right. The remaining case, left live and right not, returns -1.
        if (leftValue == false || rightValue)
        {
            return 1;
        }

        return -1;
    }

    private static int CompareLogin(ISelectInvestmentAccountViewModel left, ISelectInvestmentAccountViewModel right)
    {
        var leftValue = left.AccountViewModel.Account.TraderLogin;
        var rightValue = right.AccountViewModel.Account.TraderLogin;

        // The login type's own CompareTo is the last tie-break, reached only when liveness and
        // names both match.
        return leftValue.CompareTo(rightValue);
    }

    private static int CompareAccountName(ISelectInvestmentAccountViewModel left, ISelectInvestmentAccountViewModel right)
    {
        var leftValue = left.AccountViewModel.Account.AccountName;
        var rightValue = right.AccountViewModel.Account.AccountName;

        var leftValueEmpty = string.IsNullOrEmpty(leftValue);
        var rightValueEmpty = string.IsNullOrEmpty(rightValue);

        // Null and empty names count the same. A named account sorts before an unnamed one, so
        // "Main" against "" gives -1.
        if (leftValueEmpty && rightValueEmpty == false)
        {
            return 1;
        }

        if (leftValueEmpty == false && rightValueEmpty)
        {
            return -1;
        }

        return string.Compare(leftValue, rightValue, StringComparison.Ordinal);
    }
}
