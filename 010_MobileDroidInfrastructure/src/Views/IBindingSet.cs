namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// The bindings a view described, applied together.
	/// </summary>
	public interface IBindingSet
	{
		void Apply();
	}
}
