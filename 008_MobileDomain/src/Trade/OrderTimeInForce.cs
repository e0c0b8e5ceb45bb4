namespace Mobile.Domain.Trade
{
	/// <summary>
	/// Order duration type.
	/// </summary>
	public enum OrderTimeInForce
	{
		/// <summary>
		/// Important! Server will check for symbol expirationTimestamp and put EXPIRY_TIME in case it's in the past. Don't use GOOD_TILL_DATE.
		/// 
		/// Valid till a manual cancellation or Expiration.
		/// It's allowed to specify expiration time of GTC order. In this case, you need to use the parameter expirationTimestamp of the NewOrderReq request.
		/// </summary>
		GTD,

		/// <summary>
		/// Valid till a manual cancellation or Expiration.
		/// Only for pending order, you can skip the parameter expirationTimestamp of the NewOrderReq request.
		/// </summary>
		GTC,

		/// <summary>
		/// For orders without Limit and Range you can set to IOC.
		/// 
		///	If the full volume can’t be filled at the moment, executed partially, non-executed volume is cancelled
		/// </summary>
		IOC,

		/// <summary>
		/// For orders without Limit and Range you can set to FOK.
		/// 
		/// If the full volume can’t be filled at the moment, order is canceled
		/// </summary>
		FOK,

		/// <summary>
		/// Type defines that the order could be triggered after market opens. This type is supported only for pending order in US matket.
		/// </summary>
		MOO
	}
}
