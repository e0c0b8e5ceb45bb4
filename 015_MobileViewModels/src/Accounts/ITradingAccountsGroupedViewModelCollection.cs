/*
 * A grouped account view model collection. It restates the collection members it needs and raises
 * collection, property and plain Changed events, so views can bind to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Accounts
{
	public interface ITradingAccountsGroupedViewModelCollection : IViewModelCollection<ITradingAccountGroupedViewModel>, INotifyCollectionChanged
	{
		event NotifyCollectionChangedEventHandler? CollectionChanged;
		IEnumerator<ITradingAccountGroupedViewModel> GetEnumerator();
		void CopyTo(Array array, int index);
		int Count { get; }
		object SyncRoot { get; }
		bool IsSynchronized { get; }
		event PropertyChangedEventHandler? PropertyChanged;
		event Action? Changed;
	}
}
