/*
 * Holds a read-write flag that turns chart animation on or off.
 */
namespace Mobile.Droid.Infrastructure.Services
{
	public interface IAnimationContext
	{
		bool IsChartAnimationEnabled { get; set; }
	}
}
