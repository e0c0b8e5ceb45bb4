namespace Mobile.Domain.Trading
{
	/// <summary>
	/// State of Trade command - create, modify, delete, close ect.
	/// </summary>
	public enum TradeCommandState
	{
		/// <summary>
		/// Default value
		/// </summary>
		InProgress,
		
		/// <summary>
		/// Completed
		/// </summary>
		Complete,
		
		/// <summary>
		/// Partial completed
		/// </summary>
		PartialFill,
		
		/// <summary>
		/// Error state
		/// </summary>
		Error,
		
		/// <summary>
		/// Trade rejected
		/// </summary>
		Rejected,
		Done = Complete,
		NotExecuted = 5,
		Completed = Complete,
		Executed = Complete,
		Executing = InProgress,
		Pending = InProgress,
		Failed = Error,
		NotSent = NotExecuted,
	}
}
