/*
 * Derives from FastObservableCollection<T> and overrides each item and notification hook only to
 * call the base implementation. It therefore behaves the same as its base type.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Core.Tools.Collections;

namespace Mobile.ViewModels.Instrumentation.Collections
{
	public class ObservableCollectionWithAsserts<T> : FastObservableCollection<T>
	{
		protected override void ClearItems()
		{
			base.ClearItems();
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
		}

		protected override void MoveItem(int oldIndex, int newIndex)
		{
			base.MoveItem(oldIndex, newIndex);
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnCollectionChanged(e);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
		}
	}
}
