namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// Marks a fragment shown as a dialog over the current screen.
	/// </summary>
	public interface IDialogFragment
	{
	}
}
