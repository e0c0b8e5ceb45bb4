namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// How a view wants to be bound, answered by Prebind. The binding behavior binds at once for every
	/// value but <see cref="Delayed"/>, which binds later through the view action scheduler at low
	/// priority; the other values name the view's case for its own code.
	/// </summary>
	public enum BindMode
	{
		Undefined,
		Default,
		None,
		Normal,
		Programmatically,
		Instantly,
		Early,
		OneTime,
		TwoWay,
		NonRecyclableView,
		Deferred,
		Delayed
	}
}
