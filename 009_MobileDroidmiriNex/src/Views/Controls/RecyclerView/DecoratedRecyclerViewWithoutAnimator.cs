/*
 * RecyclerView that runs without item animations and installs a DecoratedRecyclerViewAdapter built
 * from the base class's header, footer and item layout ids, with every item using one layout.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	[Register("mirinex.DecoratedRecyclerViewWithoutAnimator")]
	public sealed class DecoratedRecyclerViewWithoutAnimator : DecoratedRecyclerViewBase
	{
		/// <summary>
		/// The JNI-handle constructor sets neither the adapter nor the animator.
		/// </summary>
		public DecoratedRecyclerViewWithoutAnimator(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public DecoratedRecyclerViewWithoutAnimator(Context context, IAttributeSet attributeSet)
			: base(context, attributeSet)
		{
			SetItemAnimator(null);
			DecoratedRecyclerViewAdapter adapter = new DecoratedRecyclerViewAdapter(context, HeaderId, FooterId, this);
			adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(ListItemTemplateId);
			Adapter = adapter;
		}
	}
}
