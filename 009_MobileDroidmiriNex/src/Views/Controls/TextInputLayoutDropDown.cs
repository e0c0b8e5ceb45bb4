/*
 * Combines a Material text field and a modal ListPopupWindow into a drop-down picker. Setup must
 * run before a selection is shown, because SelectedItem and RefreshLocalization call the text
 * function it supplies. Tapping the field or its end icon opens the popup anchored to this view,
 * with the current item highlighted. Clicking a row takes that index from ItemsSource, sets
 * SelectedItem (which writes the text and raises SelectedItemChanged) and closes the popup. The
 * popup also closes when the app is deactivated or the view leaves the window.
 */
using System;
using System.Collections;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.Infrastructure;
using Google.Android.Material.TextField;
using Core.Tools.Extensions;
using Core.Tools.States;

namespace Mobile.Droid.miriNex.Views.Controls
{
	[Register("mirinex.TextInputLayoutDropDown")]
	public sealed class TextInputLayoutDropDown : FrameLayout, View.IOnClickListener
	{
		private readonly ComboBoxAdapter _adapter;
		private readonly ListPopupWindow _listPopupWindow;
		private readonly TextInputEditText _textInputEditText;
		private readonly TextInputLayout _textInputLayout;
		private Func<object, string> _getTextFromRawItem;
		private object _selectedItem;

		public event EventHandler? SelectedItemChanged;

		public TextInputLayoutDropDown(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_adapter = new ComboBoxAdapter(context);
			_adapter.ItemTemplateId = Resource.Layout.ComboBoxDropdownItemView;

			_adapter.ItemIndexClicked += AdapterOnItemIndexClicked;

			LayoutInflater
				.From(context).NotNull()
				.Inflate(Resource.Layout.TextInputLayoutDropDown, this, true);

			_textInputEditText = FindViewById<TextInputEditText>(Resource.Id.TextInputEditText).NotNull();
			_textInputLayout = FindViewById<TextInputLayout>(Resource.Id.TextInputLayout).NotNull();

			_textInputLayout.SetEndIconOnClickListener(this);
			_textInputEditText.Click += OnClick;

			_listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.listPopupWindowStyle)
			{
				AnchorView = this,
				Modal = true,
				PromptPosition = ListPopupWindow.PromptPositionAbove
			};
			_listPopupWindow.DismissEvent += ListPopupWindowOnDismiss;

			_listPopupWindow.SetAdapter(_adapter);

			// This subscription is removed in OnDetachedFromWindow; without that, the
			// application-state object would keep referencing this view.
			DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated += OnApplicationStateDeactivated;
		}

		public object SelectedItem
		{
			get => _selectedItem;

			set
			{
				// The comparison is by reference on object, so an equal but distinct item still
				// counts as a change and raises the event.
				if (_selectedItem == value)
				{
					return;
				}

				_selectedItem = value;

				if (_textInputEditText != null)
				{
					_textInputEditText.Text = _getTextFromRawItem(_selectedItem);
				}
				SelectedItemChanged?.Raise();
			}
		}

		public IEnumerable ItemsSource
		{ 
			get => _adapter.ItemsSource; 
			set => _adapter.ItemsSource = value; 
		}

		public void OnClick(View? b) => HandleClick();

		public void Setup(Func<ILayoutInflaterHolder, object, ViewGroup?, int, BaseListItemView> createItemViewFunc, Func<object, string> getTextFromRawItemFunc)
		{
			_adapter.SetDropdownItemViewCreator(createItemViewFunc);
			_getTextFromRawItem = getTextFromRawItemFunc;
		}

		public void SetHint(string text)
		{
			_textInputLayout.Hint = text;
		}

		private void OnApplicationStateDeactivated()
		{
			ClosePopupIfShown();
		}

		private void ListPopupWindowOnDismiss(object? sender, EventArgs e)
		{
			_listPopupWindow.DismissEvent -= ListPopupWindowOnDismiss;
		}

		private void AdapterOnItemIndexClicked(int itemIndex)
		{
			SetSelectedItem(itemIndex);

			ClosePopupIfShown();
		}

		private void SetSelectedItem(int position)
		{
			// The enumerable is walked afresh on each click. An out-of-range position or a null
			// element leaves the selection unchanged.
			var rawItem = ItemsSource.OfType<object>().ElementAtOrDefault(position);
			if (rawItem == null)
			{
				return;
			}

			SelectedItem = rawItem;
		}

		private void ClosePopupIfShown()
		{
			if (!_listPopupWindow.IsShowing)
			{
				return;
			}

			_listPopupWindow.Dismiss();
		}

		private void OnClick(object? b, EventArgs __) => HandleClick();

		private void HandleClick()
		{
			// Taps are ignored while the activity is finishing, while the control is disabled, or
			// while the popup is already showing, so repeated taps don't re-show it.
			if (Context is Android.App.Activity { IsFinishing: true } || !Enabled || _listPopupWindow.IsShowing)
			{
				return;
			}

			// Set it before calling
			_listPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;
			_listPopupWindow.Show();

			// ListPopupWindow exposes its ListView only while showing, so single-choice mode is
			// set after Show.
			_listPopupWindow.ListView.NotNull().ChoiceMode = ChoiceMode.Single;

			var selectedIndex = ItemsSource.IndexOf(SelectedItem);

			// If the current item is not in ItemsSource, IndexOf gives a negative index and
			// nothing is highlighted.
			if (selectedIndex >= 0)
			{
				_listPopupWindow.SetSelection(selectedIndex);
			}
		}

		protected override void OnDetachedFromWindow()
		{
			ClosePopupIfShown();

			DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated -= OnApplicationStateDeactivated;

			_listPopupWindow.Dismiss();

			base.OnDetachedFromWindow();
		}

		/// <summary>
		/// Re-renders the current item's text, for example after a language change, without raising
		/// SelectedItemChanged.
		/// </summary>
		public void RefreshLocalization()
		{
			if (_textInputEditText != null)
			{
				_textInputEditText.Text = _getTextFromRawItem(_selectedItem);
			}
		}
	}
}
