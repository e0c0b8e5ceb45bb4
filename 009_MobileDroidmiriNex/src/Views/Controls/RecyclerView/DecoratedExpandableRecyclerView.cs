using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.Attributes;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// Decorated recycler view over an expandable collection: its rows are the groups and the items
	/// of the expanded groups, as the collection adapter lists them. IsEmptyCrutch tells whether
	/// that list is empty.
	/// </summary>
	[Register("mirinex.DecoratedExpandableRecyclerView")]
	public class DecoratedExpandableRecyclerView : DecoratedRecyclerViewBase
	{
		private IExpandableCollectionAdapter _expandableCollectionAdapter;
		private bool _isEmptyCrutch = true;

		public DecoratedExpandableRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public DecoratedExpandableRecyclerView(Context context, IAttributeSet attributeSet)
			: base(context, attributeSet)
		{
			var adapter = new DecoratedRecyclerViewAdapter(context, HeaderId, FooterId, this);
			adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(ListItemTemplateId);
			Adapter = adapter;
		}

		[SetToNullAfterBinding]
		public IExpandableCollectionAdapter ExpandableCollectionAdapter
		{
			get => _expandableCollectionAdapter;
			set
			{
				_expandableCollectionAdapter = value;
				ItemsSource = value;
				OnItemsChanged();
			}
		}

		/// <summary>
		/// True while the expandable collection lists no row; changes raise IsEmptyCrutchChanged.
		/// </summary>
		public bool IsEmptyCrutch
		{
			get => _isEmptyCrutch;
			private set
			{
				if (_isEmptyCrutch == value)
				{
					return;
				}

				_isEmptyCrutch = value;
				IsEmptyCrutchChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler IsEmptyCrutchChanged;

		protected internal override void OnItemsChanged()
		{
			base.OnItemsChanged();
			IsEmptyCrutch = (_expandableCollectionAdapter?.Count ?? 0) == 0;
		}
	}
}
