/*
 * Turns a flat source collection of trading account view models into one list that interleaves
 * group header view models with the accounts, grouped by sharing status and ordered by that
 * status. Each status other than None gets a header from the injected factory, placed directly
 * before that status's accounts, and the first account of every group is flagged. Whenever the
 * source collection changes or any account reports a sharing status change, the whole list is
 * rebuilt and a Reset notification is raised. Construction, enumeration, copying and disposal
 * assert the main thread, and Dispose detaches the handlers attached to the source and its
 * accounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using JetBrains.Annotations;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Collections.Sorting;

#nullable enable

namespace Mobile.ViewModels.Accounts
{
	[Export(typeof (ITradingAccountsGroupedViewModelCollection))]
	public class TradingAccountsGroupedViewModelCollection :
		ITradingAccountsGroupedViewModelCollection
	{
		/// <summary>
		/// Called only for a status that has no header yet, so a header instance is reused across
		/// rebuilds for as long as its status stays present.
		/// </summary>
		[NotNull]
		private readonly Func<AccountSharingStatus, IAccountSharingStatusGroupViewModel> _accountSharingStatusGroupViewModelFactory;

		/// <summary>
		/// Flattened output, with each header followed by the accounts of its status; enumeration,
		/// Count and CopyTo all read from this list.
		/// </summary>
		[NotNull]
		private readonly
			List<ITradingAccountGroupedViewModel>
			_items;

		/// <summary>
		/// Holds one header per non-None status currently present; CreateNewGroupViewModels and
		/// RemoveOldGroupViewModels keep it in step on every rebuild.
		/// </summary>
		[NotNull]
		private readonly Dictionary<AccountSharingStatus, IAccountSharingStatusGroupViewModel>
			_sharingStatusGroupViewModels;

		[NotNull]
		private readonly IViewModelCollection<ITradingAccountItemViewModel>
			_sourceCollection;

		public TradingAccountsGroupedViewModelCollection(
			[NotNull] IViewModelCollection<ITradingAccountItemViewModel>
				sourceCollection,
			[NotNull] Func<AccountSharingStatus, IAccountSharingStatusGroupViewModel>
				accountSharingStatusGroupViewModelFactory)
		{
			ThreadAssert.IsMain();
			_sourceCollection = sourceCollection;
			_accountSharingStatusGroupViewModelFactory =
				accountSharingStatusGroupViewModelFactory;
			// Grouping comes first because the capacity below counts accounts plus headers, e.g.
			// five accounts spread over None and two other statuses give 5 + 2 = 7.
			var groupings = GroupViewModelsBySharingStatus();
			var groupKeys = GetGroupKeys(groupings);
			_items =
				new List<ITradingAccountGroupedViewModel>(
					sourceCollection.Count + groupKeys.Length);
			// Headers must exist before FillItems, which looks them up by status.
			_sharingStatusGroupViewModels = InitGroupViewModels( groupKeys);
			FillItems(groupings);
			SubscribeItemsToSharedStatusChanged();
			SubscribeToCollectionChanged();
		}

		private IGrouping<AccountSharingStatus, ITradingAccountItemViewModel>[]
			GroupViewModelsBySharingStatus()
		{
			// Groups are sorted by the enum's value, while GroupBy keeps source order for the
			// accounts inside each group.
			return _sourceCollection
				.GroupBy(vm => vm.AccountSharingStatus)
				.OrderBy(g => g.Key)
				.ToArray();
		}

		private static AccountSharingStatus[] GetGroupKeys(
			IEnumerable<IGrouping<AccountSharingStatus,
				ITradingAccountItemViewModel>>
				groupings)
		{
			// None is dropped so that accounts without a sharing status get no header.
			return
				groupings
					.Select(
						item => item.Key)
					.Except(new[]
					{
						AccountSharingStatus.None
					})
					.ToArray();
		}

		private Dictionary<AccountSharingStatus, IAccountSharingStatusGroupViewModel>
			InitGroupViewModels([NotNull] IReadOnlyCollection<AccountSharingStatus> groupKeys)
		{
			var groupViewModels =
				new Dictionary<AccountSharingStatus, IAccountSharingStatusGroupViewModel>(
					groupKeys.Count);
			foreach (var groupKey in groupKeys) {
				groupViewModels[groupKey] = _accountSharingStatusGroupViewModelFactory(groupKey);
			}
			return groupViewModels;
		}

		private void FillItems(
			[NotNull]
			[ItemNotNull]
			IEnumerable<IGrouping<AccountSharingStatus, ITradingAccountItemViewModel>>
				groupings)
		{
			_items.Clear();
			foreach (var grouping in groupings) {
				// The None group has no dictionary entry, so its accounts are added with no header
				// in front.
				if (_sharingStatusGroupViewModels.ContainsKey(grouping.Key)) {
					_items.Add(_sharingStatusGroupViewModels[grouping.Key]);
				}
				MarkFirstViewModelInGroup(grouping);
				_items.AddRange(grouping);
			}
		}

		private static void MarkFirstViewModelInGroup(
			IGrouping<AccountSharingStatus, ITradingAccountItemViewModel>
				grouping)
		{
			// Every flag is cleared first because an account may have led a different group in the
			// previous rebuild; First cannot throw since GroupBy never yields an empty group.
			foreach (ITradingAccountItemViewModel tradingAccountItemViewModel in grouping) {
				tradingAccountItemViewModel.IsFirstInGroup = false;
			}
			grouping.First().IsFirstInGroup = true;
		}

		private void UpdateGrouping()
		{
			var groupings = GroupViewModelsBySharingStatus();
			var groupKeys = GetGroupKeys(groupings);
			// Existing headers are kept, headers for new statuses are added and headers for
			// vanished statuses dropped, then the list is refilled from scratch.
			CreateNewGroupViewModels(groupKeys);
			RemoveOldGroupViewModels(groupKeys);
			FillItems(groupings);
		}

		private void CreateNewGroupViewModels(
			[NotNull] [ItemNotNull]
			IEnumerable<AccountSharingStatus> groupKeys)
		{
			var newGroupKeys = groupKeys
				.Except(_sharingStatusGroupViewModels.Keys)
				.ToArray();
			foreach (var groupKey in newGroupKeys) {
				_sharingStatusGroupViewModels[groupKey] =
					_accountSharingStatusGroupViewModelFactory(groupKey);
			}
		}

		private void RemoveOldGroupViewModels(
			[NotNull]
			[ItemNotNull]
			IEnumerable<AccountSharingStatus>
				groupKeys)
		{
			var oldGroupKeys = _sharingStatusGroupViewModels
				.Keys
				.Except(groupKeys)
				.ToArray();
			foreach (var oldGroupKey in oldGroupKeys) {
				_sharingStatusGroupViewModels.Remove(oldGroupKey);
			}
		}

		private void SubscribeToCollectionChanged()
		{
			if (_sourceCollection is INotifyCollectionChanged notifyCollectionChanged) {
				notifyCollectionChanged.CollectionChanged += OnCollectionChanged;
			}
		}

		private void UnsubscribeFromCollectionChanged()
		{
			if (_sourceCollection is INotifyCollectionChanged notifyCollectionChanged) {
				notifyCollectionChanged.CollectionChanged -= OnCollectionChanged;
			}
		}

		private void OnCollectionChanged(
			object sender,
			NotifyCollectionChangedEventArgs e)
		{
			ThreadAssert.IsMain();
			// Add and Remove adjust per-item status subscriptions and then jump to the shared
			// path, so every handled action ends in a full rebuild and a single Reset; any other
			// action, such as Replace, throws.
			switch (e.Action) {
				case NotifyCollectionChangedAction.Add: {
						foreach (ITradingAccountItemViewModel newItem in e.NewItems) {
							SubscribeToSharedStatusChanged(newItem);
						}
						goto case NotifyCollectionChangedAction.Move;
					}
				case NotifyCollectionChangedAction.Remove: {
						foreach (ITradingAccountItemViewModel oldItem in e.OldItems) {
							UnsubscribeFromSharedStatusChanged(oldItem);
						}
						goto case NotifyCollectionChangedAction.Move;
					}
				case NotifyCollectionChangedAction.Reset:
				case NotifyCollectionChangedAction.Move: {
						UpdateGrouping();
						RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
						break;
					}
				default:
					throw new ArgumentOutOfRangeException();
			}		
		}

		private void SubscribeItemsToSharedStatusChanged()
		{
			_sourceCollection.ForEach(SubscribeToSharedStatusChanged);
		}

		private void SubscribeToSharedStatusChanged(
			ITradingAccountItemViewModel item)
		{
			item.SharingStatusChanged += OnItemSharedStatusChanged;
		}

		private void UnsubscribeItemsFromSharedStatusChanged()
		{
			_sourceCollection.ForEach(UnsubscribeFromSharedStatusChanged);
		}

		private void UnsubscribeFromSharedStatusChanged(
			ITradingAccountItemViewModel item)
		{
			item.SharingStatusChanged -= OnItemSharedStatusChanged;
		}

		/// <summary>
		/// A status change can move an account to another group, so the full rebuild is used rather
		/// than moving one item.
		/// </summary>
		private void OnItemSharedStatusChanged()
		{
			UpdateGrouping();
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
			// Subscribers are notified in this order: CollectionChanged, then Changed, then
			// PropertyChanged for Count, which fires even when the count is unchanged.
			CollectionChanged?.Invoke(this, args);
			Changed.Raise();
			PropertyChanged.Raise(this, _countChangedArgs);
		}

		public event NotifyCollectionChangedEventHandler? CollectionChanged;

		public IEnumerator<ITradingAccountGroupedViewModel> GetEnumerator()
		{
			ThreadAssert.IsMain();
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Items removed earlier were already unsubscribed in the Remove handler, so this only has
		/// to cover the accounts still in the source.
		/// </summary>
		public void Dispose()
		{
			ThreadAssert.IsMain();
			UnsubscribeFromCollectionChanged();
			UnsubscribeItemsFromSharedStatusChanged();
		}

		public void CopyTo(Array array, int index)
		{
			ThreadAssert.IsMain();
			ItemsAsList.CopyTo(array, index);
		}

		public int Count => _items.Count;

		/// <summary>
		/// Taken from the inner list's ICollection view.
		/// </summary>
		public object SyncRoot => ItemsAsCollection.SyncRoot;

		public bool IsSynchronized => false;

		private IList ItemsAsList => _items;

		private ICollection ItemsAsCollection => _items;

		public event PropertyChangedEventHandler? PropertyChanged;
		public event Action? Changed;
		/// <summary>
		/// One shared args instance is reused for every Count notification.
		/// </summary>
		private static readonly PropertyChangedEventArgs _countChangedArgs = new(nameof(Count));
	}
}
