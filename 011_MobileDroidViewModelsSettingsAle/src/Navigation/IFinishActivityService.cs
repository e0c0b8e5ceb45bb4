namespace Mobile.Droid.ViewModels.Navigation
{
	/// <summary>
	/// Finishes the app's (last, main) activity; called on the UI thread.
	/// </summary>
	public interface IFinishActivityService
	{
		void FinishLastActivity();
	}
}
