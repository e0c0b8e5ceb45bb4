using System;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// A recycler row that carries its item as data context and follows the row's window
	/// attachment and recycling.
	/// </summary>
	public interface IRecyclerViewHolder
	{
		object DataContext { get; set; }

		event Action<int> ItemSelected;

		void OnAttachedToWindow();

		void OnDetachedFromWindow();

		void OnViewRecycled();
	}
}
