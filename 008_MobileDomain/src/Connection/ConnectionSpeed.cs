/*
 * Two connection speed levels: Slow as value 0 and Normal as 1.
 */
namespace Mobile.Domain.Connection
{
	public enum ConnectionSpeed
	{
		Slow,
		Normal
	}
}
