using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Linq;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Controls.ViewPager;

/// <summary>
/// Shows the tabs of a tabbed page as pages of a ViewPager2: one tab fragment per tab view model
/// (the fragment of this assembly bound to the closest type of the view model), which finds its
/// view model again through the key in its arguments. A swipe selects the page's tab and raises
/// SelectedTabViewModelChanged; setting SelectedTabViewModel turns to its page.
/// </summary>
public class ViewPager2Adapter : FragmentStateAdapter
{
	private static readonly ConcurrentDictionary<Type, Type> _tabViewTypes = new();

	private readonly ViewPager2 _viewPager;
	private readonly PageChangeCallback _pageChangeCallback;
	private IUIThreadCollection<ITabViewModel> _tabViewModels;
	private ITabViewModel _selectedTabViewModel;
	private bool _isSwipeLocked;

	public ViewPager2Adapter(FragmentManager fragmentManager, Lifecycle lifecycle, ViewPager2 viewPager, bool isInfiniteScrollEnabled)
		: base(fragmentManager, lifecycle)
	{
		_viewPager = viewPager;
		IsInfiniteScrollEnabled = isInfiniteScrollEnabled;
		_pageChangeCallback = new PageChangeCallback(this);
		_viewPager.RegisterOnPageChangeCallback(_pageChangeCallback);
		_viewPager.Adapter = this;
	}

	/// <summary>
	/// Whether a swipe past the last tab may wrap to the first one.
	/// </summary>
	public bool IsInfiniteScrollEnabled { get; }

	public event EventHandler SelectedTabViewModelChanged;

	public bool IsSwipeLocked
	{
		get => _isSwipeLocked;
		set
		{
			_isSwipeLocked = value;
			_viewPager.UserInputEnabled = !value;
		}
	}

	public IUIThreadCollection<ITabViewModel> TabViewModels
	{
		get => _tabViewModels;
		set
		{
			if (ReferenceEquals(_tabViewModels, value))
				return;

			if (_tabViewModels != null)
				_tabViewModels.CollectionChanged -= OnTabViewModelsChanged;

			_tabViewModels = value;

			if (_tabViewModels != null)
				_tabViewModels.CollectionChanged += OnTabViewModelsChanged;

			NotifyDataSetChanged();
			ShowSelectedTab();
		}
	}

	public ITabViewModel SelectedTabViewModel
	{
		get => _selectedTabViewModel;
		set
		{
			if (ReferenceEquals(_selectedTabViewModel, value))
				return;

			_selectedTabViewModel = value;
			ShowSelectedTab();
			SelectedTabViewModelChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public override int ItemCount => _tabViewModels?.Count ?? 0;

	/// <summary>
	/// The id follows the view model, so a tab keeps its fragment when tabs are inserted before it.
	/// </summary>
	public override long GetItemId(int position) => _tabViewModels[position].GetHashCode();

	public override bool ContainsItem(long itemId) => _tabViewModels?.Any(vm => vm.GetHashCode() == itemId) ?? false;

	public override Fragment CreateFragment(int position)
	{
		var tabViewModel = _tabViewModels[position];
		// A tab that no view shows gets an empty page, so the other tabs still show.
		var viewType = _tabViewTypes.GetOrAdd(tabViewModel.GetType(), FindTabViewType) ?? typeof(Fragment);

		var fragment = (Fragment)Activator.CreateInstance(viewType);
		// The fragment finds its view model by the key in its arguments, also when Android recreates it.
		DroidInfrastructureServices.ActiveTabViewModelRegistry.Register(tabViewModel);
		fragment.Arguments = DroidInfrastructureServices.DataContextBundleService.PrepareBundle(tabViewModel);
		return fragment;
	}

	private void OnTabViewModelsChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		NotifyDataSetChanged();
		ShowSelectedTab();
	}

	private void ShowSelectedTab()
	{
		if (_tabViewModels == null || _selectedTabViewModel == null)
			return;

		for (var i = 0; i < _tabViewModels.Count; i++)
		{
			if (ReferenceEquals(_tabViewModels[i], _selectedTabViewModel))
			{
				if (_viewPager.CurrentItem != i)
					_viewPager.SetCurrentItem(i, false);

				return;
			}
		}
	}

	private void OnPageSelected(int position)
	{
		if (_tabViewModels == null || position < 0 || position >= _tabViewModels.Count)
			return;

		SelectedTabViewModel = _tabViewModels[position];
	}

	/// <summary>
	/// The tab fragment of this assembly whose bound view model type is the closest to the tab's
	/// type: the type itself, then its base classes, then the interface that extends the most; among views bound to
	/// the same type, the one named as the view model (PeriodSelectorRangeTabView for PeriodSelectorRangeTabViewModel).
	/// </summary>
	private static Type FindTabViewType(Type viewModelType)
	{
		return typeof(ViewPager2Adapter).Assembly.GetTypes()
			.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(Fragment).IsAssignableFrom(t)
				&& !typeof(IBackStackView).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			.Select(t => (ViewType: t, ViewModelType: GetBoundViewModelType(t)))
			.Where(x => x.ViewModelType != null && typeof(ITabViewModel).IsAssignableFrom(x.ViewModelType) && x.ViewModelType.IsAssignableFrom(viewModelType))
			.OrderByDescending(x => Closeness(x.ViewModelType, viewModelType))
			.ThenByDescending(x => x.ViewType.Name + "Model" == viewModelType.Name)
			.Select(x => x.ViewType)
			.FirstOrDefault();
	}

	private static Type GetBoundViewModelType(Type viewType)
	{
		return viewType.GetInterfaces()
			.FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IBindable<>))
			?.GetGenericArguments()[0];
	}

	private static int Closeness(Type boundType, Type viewModelType)
	{
		var depth = 0;
		for (var type = viewModelType; type != null; type = type.BaseType, depth++)
		{
			if (type == boundType)
				return int.MaxValue - depth;
		}

		return boundType.GetInterfaces().Length;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			_viewPager.UnregisterOnPageChangeCallback(_pageChangeCallback);
			if (_tabViewModels != null)
				_tabViewModels.CollectionChanged -= OnTabViewModelsChanged;
			_tabViewModels = null;
		}

		base.Dispose(disposing);
	}

	private sealed class PageChangeCallback : ViewPager2.OnPageChangeCallback
	{
		private readonly ViewPager2Adapter _adapter;

		public PageChangeCallback(ViewPager2Adapter adapter)
		{
			_adapter = adapter;
		}

		public override void OnPageSelected(int position) => _adapter.OnPageSelected(position);
	}
}
