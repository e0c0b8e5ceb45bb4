/*
 * Holds the domain items loaded for a date range chosen by a subclass, and tracks whether a load
 * is running. DoRequestItems passes the range to the items source and sets IsLoading. A successful
 * load replaces the collection and clears IsLoading. A failed load only clears IsLoading, so the
 * earlier items stay. When the system stops being ready, the items are cleared. CanRequestItems is
 * true only when the system is ready and no load is running.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Partners
{
	public class CustomRangeRepositoryBase<TDomainObject> : ReadyStatusWrapper
	{
		private readonly IChunkyItemsSourceSource<TDomainObject> _chunkyItemsSourceSource;
		private readonly IRepositoryItemsCollection<TDomainObject> _items;
		private bool _isLoading;

		protected CustomRangeRepositoryBase(ISystemReadyMonitor systemReadyMonitor,
											IChunkyItemsSourceSource<TDomainObject> chunkyItemsSourceSource,
											IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
				: base(systemReadyMonitor)
		{
			_chunkyItemsSourceSource = chunkyItemsSourceSource;
			_items = repositoryItemsCollectionFactory.Create<TDomainObject>();
			_chunkyItemsSourceSource.ItemsLoaded += OnItemsLoaded;
			_chunkyItemsSourceSource.ItemsLoadingFailed += OnItemsLoadingFailed;
		}

		public bool CanRequestItems => IsReady && !IsLoading;
		public IRepositoryItems<TDomainObject> Items => _items;

		public bool IsLoading
		{
			get => _isLoading;
			private set
			{
				// Returning early on an unchanged value means the two change events fire only on
				// real transitions.
				if (_isLoading == value)
				{
					return;
				}

				_isLoading = value;
				IsLoadingChanged.Raise();
				CanRequestItemsChanged.Raise();
			}
		}

		public event Action CanRequestItemsChanged;
		public event Action IsLoadingChanged;

		private void OnItemsLoadingFailed()
		{
			IsLoading = false;
		}

		private void OnItemsLoaded(TDomainObject[] items)
		{
			// Clearing before adding makes each load replace the earlier range instead of merging
			// with it.
			_items.Clear();
			_items.AddRange(items);
			IsLoading = false;
		}

		protected override void OnBeforeIsReadyChangedRaised()
		{
			if (!IsReady)
			{
				_items.Clear();
			}

			// CanRequestItems depends on IsReady, so its change event must follow every readiness
			// change, whether ready or not.
			CanRequestItemsChanged.Raise();
		}

		protected void DoRequestItems(DateTime from, DateTime to)
		{
			_chunkyItemsSourceSource.RequestItems(from, to);
			IsLoading = true;
		}

		public override void Dispose()
		{
			// Disposing the source cancels its pending requests before the handlers are
			// unsubscribed.
			_chunkyItemsSourceSource.Dispose();
			_chunkyItemsSourceSource.ItemsLoaded -= OnItemsLoaded;
			_chunkyItemsSourceSource.ItemsLoadingFailed -= OnItemsLoadingFailed;
			base.Dispose();
		}
	}
}
