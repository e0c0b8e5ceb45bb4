/*
 * Builds the Copying tab. Broker items from the brokers repository are filtered with HasSubItems,
 * turned into sorted broker view models, and exposed as a UI-thread expandable collection.
 * Calculated fields hold the loading flag, empty-list flag, badge text and toolbar items, and
 * repository events refresh them. Account or follower changes refilter the list and recompute the
 * fields. Readiness changes recompute only loading, and a broker configuration change re-sorts the
 * list. Dispose detaches all six handlers and disposes the filtered items, the value source, the
 * toolbar items and the adapter.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;
using Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;
using Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;
using Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(InstanceKind.Transient, typeof(ICopyingTabViewModel))]
public sealed partial class CopyingTabViewModel : TabViewModel, ICopyingTabViewModel, IAnalyticIdProvider, ITitleProvider, ITabViewModel, INotifyToolbarItemsChanged, ITitleAndBadgeProvider
{
	/// <summary>
	/// A single shared empty list is returned whenever the toolbar is hidden, so no new collection
	/// is allocated on each recalculation.
	/// </summary>
	private static readonly IReadOnlyCollection<IToolbarItemViewModel> _emptyToolbarItemsList = Array.Empty<IToolbarItemViewModel>();

	private readonly ICalculatedField<string> _badgeTextField;

	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

	private readonly IBrokerViewModelComparer _brokerViewModelComparer;

	private readonly ISortedViewModelCollection<IBrokerViewModel> _brokerViewModels;

	private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;

	/// <summary>
	/// Filtered view of the brokers repository. Calling its Refresh re-applies HasSubItems after
	/// accounts or followers change.
	/// </summary>
	private readonly IFilteredRepositoryItemsCollection<BrokerAccountSelectorItem> _currentBrokerItems;

	private readonly ICalculatedField<bool> _isListEmpty;

	private readonly ICalculatedField<bool> _isLoading;

	private readonly IParentAccountsRepository _parentAccountsRepository;

	private readonly ICalculatedField<IReadOnlyCollection<IToolbarItemViewModel>> _toolbarItemsField;

	/// <summary>
	/// The two toolbar items are created once in the constructor and kept even while hidden.
	/// Dispose disposes them either way.
	/// </summary>
	private readonly IReadOnlyCollection<IToolbarItemViewModel> _toolbarItemViewModels;

	private readonly IVisibleFollowerRepository _visibleFollowerRepository;

	[UsedImplicitly]
	public IExpandableCollectionAdapter BrokersExpandableCollection { get; }

	[UsedImplicitly]
	public bool IsLoading => _isLoading.Value;

	[UsedImplicitly]
	public bool IsListEmpty => _isListEmpty.Value;

	public override string AnalyticScreenId => "Copying";

	public override string Title => MobileStrings.Copying;

	public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => _toolbarItemsField.Value;

	public string BadgeText => _badgeTextField.Value;

	public event Action? ToolbarItemsChanged;

	public CopyingTabViewModel(IVisibleFollowerRepository visibleFollowerRepository, IViewModelCollectionFactory viewModelCollectionFactory, IBrokersRepository brokersRepository, IParentAccountsRepository parentAccountsRepository, IFollowerGroupsViewModelsFactory followerGroupsViewModelsFactory, IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory, Func<IFollowersFilterToolbarItemViewModel> followersFilterToolbarItemViewModelFactory, Func<IFollowersToolbarMenuItemViewModel> followersMenuItemViewModelFactory, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, IBrokerViewModelComparer brokerViewModelComparer, IBrokerConfigurationRepository brokerConfigurationRepository, Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
	{
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_visibleFollowerRepository = visibleFollowerRepository;
		_parentAccountsRepository = parentAccountsRepository;
		_brokerViewModelComparer = brokerViewModelComparer;
		_badgeTextField = CalculatedFields.CreateCalculatedField(this, nameof(BadgeText), CalculateBadgeText);
		_currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();
		_toolbarItemViewModels = new IToolbarItemViewModel[2]
		{
			followersFilterToolbarItemViewModelFactory(),
			followersMenuItemViewModelFactory()
		};
		_toolbarItemsField = CalculatedFields.CreateCalculatedField<IReadOnlyCollection<IToolbarItemViewModel>>(this, nameof(TabToolbarItemViewModelCollection), CalculateToolbarItems, OnToolbarItemsChanged);
		_currentBrokerItems = filteredRepositoryItemsCollectionFactory.Create(brokersRepository.Items, new RepositoryItemsRelayFilter<BrokerAccountSelectorItem>(HasSubItems));
		// The comparer reads the current broker configuration each time it compares. A
		// configuration change therefore leaves the order stale until SortItems runs.
		_brokerViewModels = viewModelCollectionFactory.CreateSorted<BrokerAccountSelectorItem, IBrokerViewModel>(_currentBrokerItems, followerGroupsViewModelsFactory.CreateBrokerViewModel, new ItemsRelayComparer<IBrokerViewModel>(CompareBrokerViewModels));
		BrokersExpandableCollection = expandableCollectionAdapterFactory.Create<object>(_brokerViewModels).AsUIThreadCollection();
		// Counts broker view models, so it only reflects the filter after _currentBrokerItems has
		// been refreshed.
		_isListEmpty = CalculatedFields.CreateCalculatedField(this, nameof(IsListEmpty), () => _brokerViewModels.Count == 0);
		_parentAccountsRepository.Accounts.Changed += Refresh;
		_parentAccountsRepository.IsReadyChanged += RefreshIsLoading;
		_visibleFollowerRepository.Followers.Changed += Refresh;
		_visibleFollowerRepository.IsReadyChanged += RefreshIsLoading;
		// The shared-with-me source drives only the toolbar, not the list.
		_currentAccountIsSharedWithMeValueSource.Invalidated += RefreshToolbarItems;
		_isLoading = CalculatedFields.CreateCalculatedField(this, nameof(IsLoading), CalculateIsLoading);
		_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += SortItems;
	}

	private int CompareBrokerViewModels(IBrokerViewModel left, IBrokerViewModel right)
	{
		// Two view models can compare differently under another broker configuration, which is why
		// the collection is re-sorted on configuration change.
		return _brokerViewModelComparer.Compare(left, right, _brokerConfigurationRepository.CurrentBrokerConfiguration);
	}

	private IReadOnlyCollection<IToolbarItemViewModel> CalculateToolbarItems()
	{
		bool? value = _currentAccountIsSharedWithMeValueSource.Value;
		bool flag = true;
		// The toolbar is hidden only when the value is exactly true. For null, false: the
		// condition holds and both items show. For true: the empty list is returned.
		if (!(value.GetValueOrDefault() == flag & value.HasValue))
		{
			return _toolbarItemViewModels;
		}
		return _emptyToolbarItemsList;
	}

	private void RefreshToolbarItems()
	{
		_toolbarItemsField.Refresh();
	}

	private void OnToolbarItemsChanged()
	{
		this.ToolbarItemsChanged?.Invoke();
	}

	private bool CalculateIsLoading()
	{
		// The tab is loading when either repository is both empty and not ready. Empty-but-ready
		// followers with empty, not-ready accounts still gives true. Repositories that hold items
		// never count as loading.
		return (_visibleFollowerRepository.Followers.IsEmpty() && _visibleFollowerRepository.IsNotReady()) | (_parentAccountsRepository.Accounts.IsEmpty() && _parentAccountsRepository.IsNotReady());
	}

	private void Refresh()
	{
		// Order matters: the filtered items are refreshed before the empty flag, so the count it
		// reads already reflects the new filter.
		RefreshIsLoading();
		_badgeTextField.Refresh();
		_currentBrokerItems.Refresh();
		_isListEmpty.Refresh();
	}

	private void SortItems()
	{
		// Re-sorts the existing view models in place with the configuration-aware comparer.
		_brokerViewModels.Sort(false);
	}

	private void RefreshIsLoading()
	{
		_isLoading.Refresh();
	}

	public override void Dispose()
	{
		// After the base dispose, every event subscription made in the constructor is removed.
		// This stops repository events from reaching the disposed tab.
		base.Dispose();
		_parentAccountsRepository.Accounts.Changed -= Refresh;
		_visibleFollowerRepository.Followers.Changed -= Refresh;
		_visibleFollowerRepository.IsReadyChanged -= RefreshIsLoading;
		_parentAccountsRepository.IsReadyChanged -= RefreshIsLoading;
		_brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= SortItems;
		_currentAccountIsSharedWithMeValueSource.Invalidated -= RefreshToolbarItems;
		_currentBrokerItems.Dispose();
		_currentAccountIsSharedWithMeValueSource.Dispose();
		_toolbarItemViewModels.DisposeAll();
		BrokersExpandableCollection.Dispose();
	}
}
