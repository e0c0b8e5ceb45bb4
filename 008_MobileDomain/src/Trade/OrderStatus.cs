namespace Mobile.Domain.Trade
{
	/// <summary>
	/// Actual status of Order.
	/// </summary>
	public enum OrderStatus
	{
		/// <summary>
		/// Index - 62
		/// Order fully filled. 
		/// Applicable only to market order and final state.
		/// </summary>
		Filled,
		
		/// <summary>
		/// Index - 58
		/// This status is used in 2 cases.
		///		1. Time in force for the order become passed and the order is removed from the books. Both for pending and market order.
		///		2. If the order was partially filled and the rest of requested volume was cancelled by IOC time in force type.
		///	Final state.
		/// </summary>
		Expired,
		
		/// <summary>
		/// Index - 54
		/// This status is used for pending orders only. The order is created by user.
		/// Intermediate status.
		/// </summary>
		Created,
		
		/// <summary>
		/// Index - 49
		/// This status is used for pending orders only. The order is acknowledged by the server and validations are OK.
		/// Intermediate status.
		/// </summary>
		Accepted,
		
		/// <summary>
		/// Index - 48
		/// Order rejected by market or validation rejected.
		/// Final state.
		/// </summary>
		Error,
		
		/// <summary>
		/// Index - 57
		/// Cancelled order is automatically removed from the order list.
		/// Final state.
		/// </summary>
		Cancelled,
		Canceled = Cancelled,
		Completed = Filled,
		Confirmed = Accepted,
		Unconfirmed = Created,
		NotCompleted = 6,
	}
}
