using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.Infrastructure.Navigation
{
	/// <summary>
	/// The fragment shown in the main activity's navigation container, read on the UI thread.
	/// </summary>
	public interface ITopFragmentUIThreadService
	{
		IFragmentWithDataContext TopFragment { get; }
	}
}
