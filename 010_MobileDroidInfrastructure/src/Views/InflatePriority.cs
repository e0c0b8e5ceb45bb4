namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// When a view's layout or a view action runs. The scheduler knows four levels: Now (at once,
	/// synchronously), High, Normal and Background (queued on the UI thread at that priority); the
	/// other names are aliases of these levels for their callers, but AfterAnimationEnd, which a
	/// fragment handles itself.
	/// </summary>
	public enum InflatePriority
	{
		Now = 0,
		High = 1,
		Normal = 2,
		Background = 3,

		Immediate = Now,

		Highest = High,
		Critical = High,
		Maximum = High,

		Medium = Normal,
		ForActivity = Normal,
		CustomControl = Normal,
		StopLoss = Normal,
		AfterViewModel = Normal,

		Low = Background,
		Lazy = Background,
		SecondTab = Background,
		SuperSecondary = Background,
		NonUiIntensive = Background,
		WebView = Background,

		/// <summary>
		/// A fragment inflates its layout at once, in OnCreateView, instead of through the scheduler.
		/// </summary>
		AfterAnimationEnd = 4
	}
}
