namespace Mobile.Droid.ViewModels.TestTools.UiTweakTools
{
	/// <summary>
	/// Gesture parameters a tester can change at run time from the UI tweak tool; they live until
	/// the process ends. The motion-event count starts at the chart's value (three Move events in a
	/// row before a drag on the price scale scrolls), the zoom scroll ratio at one. The chart views
	/// of this build keep their own constants and do not read these yet.
	/// </summary>
	public static class UiTweaks
	{
		public static decimal ZoomScrollRatio { get; set; } = 1m;

		public static int MotionEventsInARowToStartScrolling { get; set; } = 3;
	}
}
