/*
 * Keeps a list that pairs each tab view model with the title TextView made for it. The whole list
 * is rebuilt whenever the bound collection is replaced or reports any change. Each rebuild first
 * removes the old titles' click handlers and the old view models' PropertyChanged handlers, so no
 * view model keeps a handler into this view. Selection works by reference: a title tap sets
 * SelectedTabViewModel, which marks the matching title and raises the change event. A selected
 * model that is not in the collection leaves every title unselected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Controls.ViewPager.TabsLine;

/// <summary>
/// The tab bar of a tabbed page: one title per tab view model, the selected one marked. A tap on a
/// title selects its tab and raises SelectedTabViewModelChanged, so a two-way binding writes the
/// choice back.
/// </summary>
public class TabsLineView : LinearLayout
{
	/// <summary>
	/// Kept in collection order. These pairs are the only link from a clicked title or a changing
	/// view model back to its partner.
	/// </summary>
	private readonly List<(ITabViewModel ViewModel, TextView Title)> _tabs = new();
	private IUIThreadCollection<ITabViewModel> _tabViewModels;
	private ITabViewModel _selectedTabViewModel;

	public TabsLineView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
		Orientation = Orientation.Horizontal;
	}

	public event EventHandler SelectedTabViewModelChanged;

	public IUIThreadCollection<ITabViewModel> TabViewModels
	{
		get => _tabViewModels;
		set
		{
			// Assigning the same collection again neither resubscribes nor rebuilds.
			if (ReferenceEquals(_tabViewModels, value))
				return;

			if (_tabViewModels != null)
				_tabViewModels.CollectionChanged -= OnTabViewModelsChanged;

			_tabViewModels = value;

			if (_tabViewModels != null)
				_tabViewModels.CollectionChanged += OnTabViewModelsChanged;

			// Also runs for null, which then only removes the old handlers and titles.
			RebuildTabs();
		}
	}

	public ITabViewModel SelectedTabViewModel
	{
		get => _selectedTabViewModel;
		set
		{
			// Setting the same instance again does nothing and raises no event.
			if (ReferenceEquals(_selectedTabViewModel, value))
				return;

			_selectedTabViewModel = value;
			UpdateSelection();
			SelectedTabViewModelChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Any change, even a single move, rebuilds every title rather than patching the affected one.
	/// </summary>
	private void OnTabViewModelsChanged(object sender, NotifyCollectionChangedEventArgs e) => RebuildTabs();

	private void RebuildTabs()
	{
		foreach (var (viewModel, title) in _tabs)
		{
			viewModel.PropertyChanged -= OnTabPropertyChanged;
			title.Click -= OnTitleClick;
		}

		_tabs.Clear();
		RemoveAllViews();

		if (_tabViewModels == null)
			return;

		foreach (var viewModel in _tabViewModels)
		{
			var title = new TextView(Context) { Text = viewModel.Title };
			title.Click += OnTitleClick;
			viewModel.PropertyChanged += OnTabPropertyChanged;
			AddView(title, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f));
			_tabs.Add((viewModel, title));
		}

		// Reapplies the current selection to the fresh titles, which all start unselected.
		UpdateSelection();
	}

	private void OnTabPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// A null or empty property name means all properties changed, so it also refreshes the
		// title.
		if (e.PropertyName != nameof(ITabViewModel.Title) && !string.IsNullOrEmpty(e.PropertyName))
			return;

		foreach (var (viewModel, title) in _tabs)
		{
			// Only the pair whose view model raised the event gets its text updated.
			if (ReferenceEquals(viewModel, sender))
				title.Text = viewModel.Title;
		}
	}

	private void OnTitleClick(object sender, EventArgs e)
	{
		foreach (var (viewModel, title) in _tabs)
		{
			if (ReferenceEquals(title, sender))
				SelectedTabViewModel = viewModel;
		}
	}

	private void UpdateSelection()
	{
		foreach (var (viewModel, title) in _tabs)
			title.Selected = ReferenceEquals(viewModel, _selectedTabViewModel);
	}

	protected override void Dispose(bool disposing)
	{
		// Setting TabViewModels to null unsubscribes from the collection and, through RebuildTabs,
		// from every tab and title.
		if (disposing)
			TabViewModels = null;

		base.Dispose(disposing);
	}
}
