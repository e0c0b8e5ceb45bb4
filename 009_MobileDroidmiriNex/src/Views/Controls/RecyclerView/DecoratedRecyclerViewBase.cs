/*
 * Binds a recycler view to a decorated adapter. The constructor used for inflation reads three
 * layout resource ids from the application's own attributes and installs a guarded linear layout
 * manager. After that, the properties and fluent setters only forward to whatever adapter has been
 * assigned. ItemsSource, the header and footer data contexts, the template selector and the three
 * view holder creators all live on the adapter, so an adapter must be set before any of them is
 * written. The template ids are protected and read-only. Subclasses may override OnItemsChanged,
 * which the adapter calls back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.Attributes;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// Recycler view whose rows come from ItemsSource through a DecoratedRecyclerViewAdapter, with an
	/// optional header and footer row. The layouts are the element's app attributes
	/// MvxItemTemplate, MvxHeaderTemplate and MvxFooterTemplate.
	/// </summary>
	public abstract class DecoratedRecyclerViewBase : AndroidX.RecyclerView.Widget.RecyclerView
	{
		/// <summary>
		/// Namespace URI of the application's own attributes, under which the three template
		/// attributes are looked up.
		/// </summary>
		private const string AppNamespace = "http://schemas.android.com/apk/res-auto";

		/// <summary>
		/// Runtime constructor that wraps an existing Java object. It reads no attributes, so the
		/// three template ids stay 0 and no layout manager is set here.
		/// </summary>
		protected DecoratedRecyclerViewBase(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected DecoratedRecyclerViewBase(Context context, IAttributeSet attributeSet)
			: base(context, attributeSet)
		{
			// Each id falls back to 0 when its attribute is missing. The ?. with ?? 0 also gives 0
			// when the view is built without an attribute set.
			ListItemTemplateId = attributeSet?.GetAttributeResourceValue(AppNamespace, "MvxItemTemplate", 0) ?? 0;
			HeaderId = attributeSet?.GetAttributeResourceValue(AppNamespace, "MvxHeaderTemplate", 0) ?? 0;
			FooterId = attributeSet?.GetAttributeResourceValue(AppNamespace, "MvxFooterTemplate", 0) ?? 0;

			// Set once at construction, so a view built this way never lacks a layout manager.
			SetLayoutManager(new MvxGuardedLinearLayoutManager(context));
		}

		protected int ListItemTemplateId { get; }

		protected int HeaderId { get; }

		protected int FooterId { get; }

		public DecoratedRecyclerViewAdapter Adapter
		{
			// Gives null when no adapter is set or when the adapter is of another type, which is
			// why the getters below use ?.
			get => GetAdapter() as DecoratedRecyclerViewAdapter;
			set => SetAdapter(value);
		}

		[SetToNullAfterBinding]
		public IEnumerable ItemsSource
		{
			// Reading before an adapter exists gives null; writing goes straight to the adapter,
			// so one must already be set.
			get => Adapter?.ItemsSource;
			set => Adapter.ItemsSource = value;
		}

		[SetToNullAfterBinding]
		public INotifyPropertyChanged HeaderDataContext
		{
			// The as cast yields null when the adapter holds a context that does not implement
			// INotifyPropertyChanged.
			get => Adapter?.HeaderDataContext as INotifyPropertyChanged;
			set => Adapter.HeaderDataContext = value;
		}

		[SetToNullAfterBinding]
		public INotifyPropertyChanged FooterDataContext
		{
			get => Adapter?.FooterDataContext as INotifyPropertyChanged;
			set => Adapter.FooterDataContext = value;
		}

		/// <summary>
		/// Returns this so the setters can be chained, as in
		/// SetViewHolderCreator(a).SetItemTemplateSelector(s). Each call writes to the adapter that
		/// is current at that moment.
		/// </summary>
		public DecoratedRecyclerViewBase SetViewHolderCreator(Func<Android.Views.View, IAndroidBindingContext, RecyclerViewHolder> creator)
		{
			Adapter.ViewHolderCreator = creator;
			return this;
		}

		public DecoratedRecyclerViewBase SetHeaderViewHolderCreator(Func<Android.Views.View, IAndroidBindingContext, RecyclerViewHolder> creator)
		{
			Adapter.HeaderViewHolderCreator = creator;
			return this;
		}

		public DecoratedRecyclerViewBase SetFooterViewHolderCreator(Func<Android.Views.View, IAndroidBindingContext, RecyclerViewHolder> creator)
		{
			Adapter.FooterViewHolderCreator = creator;
			return this;
		}

		public DecoratedRecyclerViewBase SetItemTemplateSelector(IMvxTemplateSelector templateSelector)
		{
			Adapter.ItemTemplateSelector = templateSelector;
			return this;
		}

		/// <summary>
		/// Called by the adapter after ItemsSource changed its items.
		/// </summary>
		protected internal virtual void OnItemsChanged()
		{
		}
	}
}
