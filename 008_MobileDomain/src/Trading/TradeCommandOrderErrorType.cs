namespace Mobile.Domain.Trading
{
	/// <summary>
	/// Error type
	/// </summary>
	public enum TradeCommandOrderErrorType
	{
		/// <summary>
		/// Default value - trading contradict some rule,ect
		/// </summary>
		TradeError,
		
		/// <summary>
		/// No connection
		/// </summary>
		Disconnected,
		
		/// <summary>
		/// Connection fail
		/// </summary>
		CouldNotConnect,
		
		/// <summary>
		/// Exception for example
		/// </summary>
		UnknownError,
		MainRequestFailure = 4,
		MrfError = 5,
		OrderRejection = 6,
		OrderSendFailure = 7,
		Rejected = 8,
		TradingApiCommunicationError = 9,
	}
}
