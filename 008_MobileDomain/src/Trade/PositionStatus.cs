namespace Mobile.Domain.Trade
{
	/// <summary>
	/// Actual status of position.
	/// </summary>
	public enum PositionStatus
	{
		/// <summary>
		/// Position is opened.
		/// </summary>
		Open,

		/// <summary>
		/// Position is fully closed.
		/// </summary>
		Closed,

		/// <summary>
		/// Created on the server but not filled yet (POSITION_STATUS_CREATED).
		/// </summary>
		New
	}
}
