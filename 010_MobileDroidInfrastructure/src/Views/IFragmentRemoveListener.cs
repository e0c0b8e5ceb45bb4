namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// Told when its fragment is taken out of the fragment manager, before Android destroys its view.
	/// </summary>
	public interface IFragmentRemoveListener
	{
		void OnFragmentRemove();
	}
}
