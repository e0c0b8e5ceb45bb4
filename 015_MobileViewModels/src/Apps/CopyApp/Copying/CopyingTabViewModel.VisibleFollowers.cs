using System.Linq;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public sealed partial class CopyingTabViewModel
{
	/// <summary>
	/// The number of visible followers; none gives null, so no badge is shown.
	/// </summary>
	private string CalculateBadgeText()
	{
		var count = _visibleFollowerRepository.Followers.Count;
		return count != 0 ? count.ToString() : null;
	}

	/// <summary>
	/// A broker has sub items when one of its parent accounts has a visible follower, the same rule
	/// that BrokerViewModel uses to list the accounts.
	/// </summary>
	private bool HasSubItems(BrokerAccountSelectorItem broker)
	{
		return _parentAccountsRepository.Accounts.Any(account =>
			account.BrokerName == broker.Account.BrokerName && _visibleFollowerRepository.HasVisibleFollower(account));
	}
}
