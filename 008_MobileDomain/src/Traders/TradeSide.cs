namespace Mobile.Domain.Traders
{
	/// <summary>
	/// Trade side of position.
	/// </summary>
	public enum TradeSide : byte
	{
		/// <summary>
		/// Buy position.
		/// </summary>
		Buy = 0,
		
		/// <summary>
		/// Sell position.
		/// </summary>
		Sell = 1
	}
}
