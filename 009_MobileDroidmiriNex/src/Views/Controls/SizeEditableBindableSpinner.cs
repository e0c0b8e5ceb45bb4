/*
 * Combines a text field with a list of choices. The user can type a value, or tap the field's end
 * icon to open a modal popup and pick an item, whose text then replaces the field's text. The
 * layout is inflated in the constructor, and the inner TextInputLayout and AutoCompleteTextView
 * are looked up by id on each access. Listeners are wired on attach and removed on detach, and the
 * popup is dismissed on detach. While the popup is open, a new item source can be parked and then
 * applied when the popup closes, so the list shown does not change while it is open.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Text;
using Android.Views.InputMethods;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.Spinner;
using static Android.Widget.TextView;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SizeEditableBindableSpinner")]
    public sealed class SizeEditableBindableSpinner : FrameLayout, View.IOnClickListener
    {
        #region Fields
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SizeEditableBindableSpinner));

        /// <summary>
        /// Created once in the constructor and reused for every opening of the list.
        /// </summary>
        private readonly ListPopupWindow _listPopupWindow;
        /// <summary>
        /// Holds an item source received while the popup was showing with
        /// HoldItemSourceOnPickerVisible set; it is null when nothing is waiting.
        /// </summary>
        private IEnumerable _actualItemSource;
        /// <summary>
        /// Set on detach and cleared on attach; TryShowPopup refuses to show the popup while it is
        /// set.
        /// </summary>
        private bool _detached;
        /// <summary>
        /// Set only by DisableError and never cleared by this class; after that, Error hides the
        /// message text.
        /// </summary>
        private bool _errorDisabled;
        private bool _allowEdit = true;
        #endregion

        #region Constructor

        public SizeEditableBindableSpinner(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflation must come first, because InitInputType and every TextInputLayout or
            // EditText access below resolve the inner views by id from this inflated layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_size_editable_bindable_spinner, this, true);

            InitInputType(context, attrs);

            _listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.listPopupWindowStyle)
            {
                AnchorView = this,
                Modal = true,
                PromptPosition = ListPopupWindow.PositionPromptAbove
            };

            // The same row layout serves both the closed item and the drop-down rows, and this one
            // adapter instance is shared with the popup.
            Adapter = new Spinner.BindableSpinnerAdapter(context)
            {
                Owner = this,
                DropDownItemTemplateId = Resource.Layout.view_size_editable_bindable_spinner_item,
                ItemTemplateId = Resource.Layout.view_size_editable_bindable_spinner_item
            };

            _listPopupWindow.SetAdapter(Adapter);
        }

        #endregion

        #region Properties
        public BindableSpinnerAdapter Adapter { get; }

        public string LabelText
        {
            get => TextInputLayout.Hint;
            set => TextInputLayout.Hint = value;
        }

        public string Text
        {
            get => EditText.Text;
            set => EditText.Text = value;
        }

        public string Error
        {
            get => TextInputLayout.Error;
            set
            {
                // While errors are disabled, any value for which HasChars is true is replaced by a
                // fixed placeholder, so the layout still enters its error state without showing
                // the message. Other values pass through unchanged.
                if (_errorDisabled && value.HasChars())
                {
                    TextInputLayout.Error = "       ";
                    return;
                }

                TextInputLayout.Error = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set
            {
                // Parks the value instead of replacing the list currently on screen, and
                // OnPopupWindowDismissEvent applies it later. Otherwise any previously parked
                // source is dropped, and the new one takes effect at once.
                if (HoldItemSourceOnPickerVisible && _listPopupWindow.IsShowing)
                {
                    _actualItemSource = value;
                    return;
                }

                _actualItemSource = null;
                Adapter.ItemsSource = value;
            }
        }

        /// <summary>
        /// Write-only from outside. When it is false, ItemsSource always applies a new source
        /// immediately.
        /// </summary>
        public bool HoldItemSourceOnPickerVisible { private get; set; }

        public bool AllowEdit
        {
            get => _allowEdit;
            set
            {
                _allowEdit               = value;
                // Disabling the layout blocks typing and the end icon, and TryShowPopup also
                // checks this flag before opening.
                TextInputLayout.Enabled = _allowEdit;
            }
        }

        #endregion

        #region Implementation of IOnClickListener

        public void OnClick(View b)
        {
            TryShowPopup();
        }
        #endregion

        #region Public Methods
        public void SetHint(string value)
        {
            TextInputLayout.Hint = value;

        }

        #endregion

        #region Private Methods

        private void InitInputType(Context context, IAttributeSet attrs)
        {
            using (var templateArray = context.ObtainUnsortedStyledAttributes(attrs, new[] { Android.Resource.Attribute.InputType }))
            {
                // Reads android:inputType from the XML attributes, and falls back to
                // InputTypes.Null when the attribute is absent.
                EditText.InputType = templateArray.Array.GetEnum(0, InputTypes.Null);
            }
        }

        public void SetFilters(IInputFilter[] filters)
        {
            EditText.SetFilters(filters);
        }

        private void OnPopupWindowItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Copies the picked row's text into the field, which goes through OnTextChanged and
            // may raise TextChanged.
            Text = Adapter.GetItemText(e.Position);

            _listPopupWindow.Dismiss();
        }

        private void UpdateSelectedValue(string value)
        {
            // Highlights the row whose text matches the current field text. When GetItemIndex
            // returns -1 there is no match, and the popup keeps its default selection.
            int index = Adapter.GetItemIndex(value);
            if (index != -1)
            {
                _listPopupWindow.SetSelection(index);
            }
        }

        private void TryShowPopup()
        {
            var activity = Context as Activity;
            // Does nothing while the hosting activity is finishing or while editing is disallowed.
            if ((activity?.IsFinishing ?? false) || !AllowEdit)
            {
                return;
            }

            if (_listPopupWindow == null)
            {
                _logger.Warn($"CTXM-9047. {nameof(_listPopupWindow)} is null");
                return;
            }
            if (_detached)
            {
                _logger.Warn("CTXM-9047. Try show popup after detached.");
                return;
            }

            // Tells the popup that it does not need the soft keyboard's input method.
            _listPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;
            _listPopupWindow.Show();

            // The popup's ListView exists only after Show, so the choice mode and the selection
            // are set afterwards.
            _listPopupWindow.ListView.ChoiceMode = ChoiceMode.Single;

            UpdateSelectedValue(Text);
        }
        #endregion

        #region Protected Methods
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            _detached = false;
            // Every handler added here is removed in OnDetachedFromWindow, so repeated attach and
            // detach cycles do not stack duplicate subscriptions.
            EditText.TextChanged += OnTextChanged;
            EditText.EditorAction += OnEditorAction;
            _listPopupWindow.ItemClick += OnPopupWindowItemClick;
            _listPopupWindow.DismissEvent += OnPopupWindowDismissEvent;
            // Taps on the field's end icon reach OnClick, which opens the list.
            TextInputLayout?.SetEndIconOnClickListener(this);
        }

        private void OnEditorAction(object sender, EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                this.HideKeyboard();
            }
        }

        private void OnPopupWindowDismissEvent(object sender, EventArgs e)
        {
            // Applies a source parked while the popup was open, then the setter sees the popup
            // closed and passes it to the adapter. The setter clears the parked value when it
            // applies a source, so later dismissals do not reapply it.
            if (!_listPopupWindow.IsShowing && _actualItemSource != null)
            {
                ItemsSource = _actualItemSource;
            }
        }

        public event EventHandler TextChanged;

        private void OnTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Suppresses the event while the text ends with the current UI culture's decimal
            // separator, so a half-typed number is not reported. With "," as the separator, "1,"
            // raises nothing and "1,5" raises the event.
            if (EditText.Text != null && EditText.Text.EndsWith(System.Globalization.CultureInfo.DefaultThreadCurrentUICulture.NumberFormat.NumberDecimalSeparator))
            {
                return;
            }

            // Forwards the Android text-change arguments as the event's EventArgs.
            TextChanged?.Invoke(this, e);
        }

        protected override void OnDetachedFromWindow()
        {
            // Marking the view detached first makes any later TryShowPopup call return without
            // showing the popup.
            _detached = true;
            EditText.TextChanged -= OnTextChanged;
            EditText.EditorAction -= OnEditorAction;
            _listPopupWindow.ItemClick -= OnPopupWindowItemClick;
            _listPopupWindow.DismissEvent -= OnPopupWindowDismissEvent;
            _listPopupWindow.Dismiss();
            TextInputLayout?.SetEndIconOnClickListener(null);
            base.OnDetachedFromWindow();
        }
        #endregion

        #region Public Methods

        public void DisableError()
        {
            // A one-way switch that nothing here turns back off; it takes effect on the next
            // assignment to Error.
            _errorDisabled = true;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Resolved by id on each access rather than cached.
        /// </summary>
        private TextInputLayout TextInputLayout => FindViewById<TextInputLayout>(Resource.Id.editableSpinner_inputLayout);
        private AutoCompleteTextView EditText => FindViewById<AutoCompleteTextView>(Resource.Id.editableSpinner_editText);
        #endregion
    }
}
