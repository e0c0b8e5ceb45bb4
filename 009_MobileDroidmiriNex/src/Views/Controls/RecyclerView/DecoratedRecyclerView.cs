using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// The app's list view: a decorated recycler view with the default item animator that reports
	/// when it has been scrolled to its last row.
	/// </summary>
	[Register("mirinex.DecoratedRecyclerView")]
	public class DecoratedRecyclerView : DecoratedRecyclerViewBase
	{
		public DecoratedRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public DecoratedRecyclerView(Context context, IAttributeSet attributeSet)
			: base(context, attributeSet)
		{
			var adapter = new DecoratedRecyclerViewAdapter(context, HeaderId, FooterId, this);
			adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(ListItemTemplateId);
			Adapter = adapter;

			Scroll += OnScroll;
		}

		/// <summary>
		/// Raised when a scroll leaves the list unable to scroll further down.
		/// </summary>
		public event Action ScrolledToBottom;

		private void OnScroll(object sender, ScrollEventArgs e)
		{
			if (e.Dy > 0 && !CanScrollVertically(1))
			{
				ScrolledToBottom?.Invoke();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Scroll -= OnScroll;
			}

			base.Dispose(disposing);
		}
	}
}
