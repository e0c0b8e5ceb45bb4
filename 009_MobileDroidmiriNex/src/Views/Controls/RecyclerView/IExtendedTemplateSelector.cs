using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// A template selector that also makes the view holder of each view type.
	/// </summary>
	public interface IExtendedTemplateSelector : IMvxTemplateSelector
	{
		Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType);
	}
}
