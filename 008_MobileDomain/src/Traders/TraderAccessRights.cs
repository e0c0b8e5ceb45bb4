namespace Mobile.Domain.Traders
{
	/// <summary>
	/// An enumeration of the access rights to an account that a trader can have.
	/// </summary>
	public enum TraderAccessRights
	{
		/// <summary>
		/// The trader has full rights over the account.
		/// </summary>
		FullAccess,
		
		/// <summary>
		/// The trader can only close positions, but can't create orders.
		/// </summary>
		CloseOnly,
		
		/// <summary>
		/// The trader is blocked.
		/// </summary>
		TradingDisabled,
		
		/// <summary>
		/// The trader is unable to login. His account is blocked.
		/// </summary>
		LoginDisabled,
		NoLogin = LoginDisabled,
		ReadOnly = TradingDisabled,
	}
}
