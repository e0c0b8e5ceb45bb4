/*
 * Maps recycler items to view types, layouts and view holders through three dictionaries that a
 * subclass supplies. An item's runtime type is matched to a TViewKind, which the list carries as
 * an int. That int is cast back to TViewKind to look up the layout id and the holder factory. The
 * unboxing casts work only when TViewKind is int or an enum whose underlying type is int;
 * otherwise they throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;

namespace Mobile.Droid.miriNex.Views.Controls
{
	/// <summary>
	/// Base class implementing basic functionality of <see cref="IMvxTemplateSelector"/> & <see cref="IExtendedTemplateSelector"/>
	/// 
	/// You must <br/>
	/// * add an entry for each TViewKind into <see cref="ViewKindToLayoutIdDictionary"/> & <see cref="ViewKindToViewHolderFactoryDictionary"/><br/>
	/// * add an entries for all ViewModels into <see cref="DataContextToViewKindDictionary"/>
	/// </summary>
	public abstract class TemplateSelectorBase<TViewKind> : IExtendedTemplateSelector
		where TViewKind : struct
	{
		protected virtual Dictionary<TViewKind, Int32> ViewKindToLayoutIdDictionary { get; }
		protected virtual Dictionary<TViewKind, ViewHolderFactory> ViewKindToViewHolderFactoryDictionary { get; }
		protected virtual Dictionary<Type, TViewKind> DataContextToViewKindDictionary { get; }

		protected delegate RecyclerViewHolder ViewHolderFactory(View view, IAndroidBindingContext context);

		public int GetItemViewType(object item)
		{
			TViewKind itemViewKind = GetItemKind(item);
			int intKind = (int)(object)itemViewKind;
			return intKind;
		}

		public int GetItemLayoutId(int intItemViewKind)
		{
			TViewKind itemViewKind = (TViewKind)(object)intItemViewKind;
			// A kind with no entry throws KeyNotFoundException.
			return ViewKindToLayoutIdDictionary[itemViewKind];
		}

		public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int intItemViewKind)
		{
			TViewKind itemViewKind = (TViewKind)(object)intItemViewKind;
			return ViewKindToViewHolderFactoryDictionary[itemViewKind].Invoke;
		}

		protected virtual TViewKind GetItemKind(object item)
		{
			Type itemType = item.GetType();

			// The first matching entry wins, and a base type or interface also matches derived
			// items. Dictionary enumeration order is not defined, so overlapping entries, such as
			// a base class and its subclass, can resolve either way.
			foreach (var (dataContextType, kind) in DataContextToViewKindDictionary)
			{
				if (dataContextType.IsAssignableFrom(itemType))
				{
					return kind;
				}
			}

			throw new InvalidOperationException($"DataContextToViewKindDictionary doesn't contain kind for {itemType}");
		}
	}
}
