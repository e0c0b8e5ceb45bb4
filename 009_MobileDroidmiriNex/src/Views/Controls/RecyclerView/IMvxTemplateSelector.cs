namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// Chooses the row layout of a list: items map to view types, view types to layouts.
	/// </summary>
	public interface IMvxTemplateSelector
	{
		int GetItemViewType(object forItemObject);

		int GetItemLayoutId(int fromViewType);
	}
}
