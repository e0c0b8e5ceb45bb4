/*
 * Why a position closed, numbered 0 to 3; Closed is 0 and therefore the default.
 */
namespace Mobile.Domain.Trading.Positions
{
	public enum PositionCloseReason
	{
		Closed = 0,
		StopLoss = 1,
		LanmeTor = 2,
		StopOut = 3
	}
}
