namespace Mobile.Domain.CId.Account;

/// <summary>
/// Values are implicit from zero, so reordering members changes their numbers.
/// </summary>
public enum AccountAccessRights
{
	/// <summary>
	/// Full access granted to account
	/// </summary>
	FullAccess,

	/// <summary>
	/// Close-only access. Trader can close existing position and orders
	/// </summary>
	CloseOnly,

	/// <summary>
	/// Investor access. Trader can only view the account.
	/// </summary>
	NoTrading,

	/// <summary>
	/// No login - no access at all
	/// </summary>
	NoLogin,
	CancelOnly = CloseOnly,
}
