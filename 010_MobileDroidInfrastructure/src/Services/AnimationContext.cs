/*
 * Holds one settable flag, IsChartAnimationEnabled, which is false until set.
 */
using Core.Container;

namespace Mobile.Droid.Infrastructure.Services
{
	public class AnimationContext : IAnimationContext
	{
		public bool IsChartAnimationEnabled { get; set; }
	}
}
