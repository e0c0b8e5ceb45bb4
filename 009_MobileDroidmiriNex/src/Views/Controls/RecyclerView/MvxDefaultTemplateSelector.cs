/*
 * Template selector that gives every item view type 0 and maps any view type to the single layout
 * id it was given.
 */
namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	public class MvxDefaultTemplateSelector : IMvxTemplateSelector
	{
		private readonly int _itemTemplateId;

		public MvxDefaultTemplateSelector(int itemTemplateId)
		{
			_itemTemplateId = itemTemplateId;
		}

		public int GetItemViewType(object forItemObject)
		{
			return 0;
		}

		public int GetItemLayoutId(int fromViewType)
		{
			return _itemTemplateId;
		}
	}
}
