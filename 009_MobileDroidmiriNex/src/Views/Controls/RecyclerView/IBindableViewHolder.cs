namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// A row holder whose bindings can be dropped and created again, e.g. while the row is off
	/// screen.
	/// </summary>
	public interface IBindableViewHolder
	{
		void ClearBindings();

		void RestoreBindings();
	}
}
