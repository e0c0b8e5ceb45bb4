/*
 * Passes enumeration and change-event subscriptions straight through to a source collection. It
 * does not implement IDisposable itself, so disposal code that acts only on IDisposable objects
 * leaves the source alone.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Mobile.ViewModels.Instrumentation.Collections
	{
	public class NotDisposingEnumerableWrapper : IEnumerable, INotifyCollectionChanged
	{
		private readonly IEnumerable _sourceCollection;

		public NotDisposingEnumerableWrapper(IEnumerable sourceCollection)
		{
			_sourceCollection = sourceCollection;
		}

		public IEnumerator GetEnumerator()
		{
			return _sourceCollection.GetEnumerator();
		}

		/// <summary>
		/// Handlers are attached to the source itself, so events arrive with the source as sender,
		/// not the wrapper. With a source that has no change events, handlers are ignored.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add
			{
				if (_sourceCollection is INotifyCollectionChanged incc)
				{
					incc.CollectionChanged += value;
				}
			}
			remove
			{
				if (_sourceCollection is INotifyCollectionChanged incc)
				{
					incc.CollectionChanged -= value;
				}
			}
		}
	}
}
