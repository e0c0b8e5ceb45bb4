/*
 * A drop-down control whose closed state shows the selected item through its own template and
 * whose list opens in a modal popup anchored to the control. Construction reads the styled
 * attributes, picks one of two layouts, builds the popup and hands it the adapter. The adapter's
 * item clicks set SelectedItem, which rebuilds the selected-item view and raises
 * SelectedItemChanged. The control's click listener and the adapter's click listener are wired on
 * attach and removed on detach. The popup is closed when the app is deactivated, on detach and on
 * any visibility change.
 */
using System;
using System.Collections;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Views.Extensions;
using Core.Tools.Application.Instrumentation.Log;
using Core.Binding.Extensions;
using Core.Tools.Extensions;
using Core.Tools.States;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure;
using Java.Lang;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

[Register("ctrader.ComboBoxWithMultipleLayouts")]
public class ComboBoxWithMultipleLayouts : AndroidX.ConstraintLayout.Widget.ConstraintLayout
{
    /// <summary>
    /// Share of screen width the full-screen popup is moved left by; see SetupFullScreenDialog.
    /// </summary>
    private const double HorizontalOffsetCoefficient = 0.065;
    /// <summary>
    /// Share of screen height the full-screen popup is moved up by.
    /// </summary>
    private const double VerticalOffsetCoefficient = 0.5;
    /// <summary>
    /// Share of each screen dimension left out of the full-screen popup's size; 0.15 gives a popup
    /// 85% of width and height.
    /// </summary>
    private const double FullscreenPaddingCoefficient = 0.15;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger();
    /// <summary>
    /// The fields below hold the styled attribute values filled in by ProcessAttributes. Popup
    /// setup and the attach-time setup read them later.
    /// </summary>
    private GravityFlags _arrowImageViewGravity;
    private float? _dropDownHorizontalOffset;
    private float? _dropDownWidth;
    private bool _isUnderlined;
    private ListPopupWindow _listPopupWindow;
    private bool _occupyAllWidthSpaceWithSpacer;
    private object _selectedItem;
    private int _selectedTemplateId;
    private BaseListItemView _selectedView;
    private bool _useFullScreenDialog;
    /// <summary>
    /// Last segment of the view's resource name, used only in log messages; null when the view has
    /// no id.
    /// </summary>
    private readonly string _idName;
    /// <summary>
    /// Guards against adding OnClick to Click twice, since CreateSelectedViewIfNeeded runs on every
    /// attach and every selection change.
    /// </summary>
    private bool _isClickSubscribed;
    
    public ComboBoxWithMultipleLayouts(Context context, IAttributeSet attrs) : this(
        context,
        attrs,
        new ComboBoxWithMultipleLayoutsAdapter(context))
    {
        _logger.Info("ComboBoxWithMultipleLayouts ctor1");
    }

    protected ComboBoxWithMultipleLayouts(
        Context context,
        IAttributeSet attrs,
        ComboBoxWithMultipleLayoutsAdapter adapter) : base(context, attrs)
    {
        _logger.Info("ComboBoxWithMultipleLayouts ctor2 started");
        // GetResourceName returns "package:type/entry", so the last '/'-separated part is the
        // entry, e.g. "app:id/symbolCombo" gives "symbolCombo".
        string resourceName = Id != NoId ? Resources.GetResourceName(Id) : null;
        if (resourceName != null)
        {
            _idName = resourceName.Split('/', StringSplitOptions.RemoveEmptyEntries).Last();
        }

        Adapter = adapter;

        // Attributes must be read before inflating, because the layout choice below and the popup
        // size and offset in SetupPopup depend on them.
        ProcessAttributes(context, attrs);

        int layoutId = _occupyAllWidthSpaceWithSpacer ? Resource.Layout.view_combo_box_multiple_layout_width :
        Resource.Layout.view_combo_box_multiple_layout;

        LayoutInflater.From(Context).NotNull().Inflate(layoutId, this, true);
        SetupPopup(context, attrs);
        
        // Needs the popup built by SetupPopup just above.
        _listPopupWindow.SetAdapter(Adapter);

        ((IApplicationState)DroidInfrastructureServices.ForegroundUIThreadApplicationState).Deactivated += OnApplicationStateDeactivated;

        _logger.Info("ComboBoxWithMultipleLayouts ctor2 finished");
    }

    /// <summary>
    /// Runtime handle constructor: it does not read attributes, inflate the layout, create the
    /// popup or subscribe to app deactivation.
    /// </summary>
    protected ComboBoxWithMultipleLayouts(nint javaReference, JniHandleOwnership transfer) : base(
        javaReference,
        transfer)
    {
        _logger.Info("ComboBoxWithMultipleLayouts ctor3");
    }
    
    public ComboBoxWithMultipleLayoutsAdapter Adapter { get; }

    public IExtendedTemplateSelectorForComboBox ItemTemplateSelector
    {
        get => Adapter.ItemTemplateSelector;
        set => Adapter.ItemTemplateSelector = value;
    }

    public object SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Reference equality: setting the same instance again does nothing and raises no
            // event.
            if (_selectedItem == value)
            {
                return;
            }

            InstanceLog($"Set SelectedItem to {value.ToStringOrNullValue()}");
            _selectedItem = value;

            // Rebuilds the selected-item view for the new value and makes sure the click handler
            // is wired.
            CreateSelectedViewIfNeeded();

            if (_selectedView != null)
            {
                // The adapter returns null when no template selector is set, so the view may be
                // missing.
                _selectedView.DataContext = _selectedItem;
            }

            SelectedItemChanged?.Raise();
        }
    }

    public IEnumerable ItemsSource
    {
        get => Adapter.ItemsSource;
        set
        {
            InstanceLog($"Set ItemsSource to {value.ToStringOrNullValue()}");
            // The adapter raises its own data-set change when the source changes.
            Adapter.ItemsSource = value;
        }
    }

    private void OnApplicationStateDeactivated()
    {
        ClosePopupIfShown();
    }

    public event EventHandler SelectedItemChanged;
    
    private void SetupDropDownArrow()
    {
        // Places the arrow by the gravity parsed from the attributes; called on each attach.
        ArrowImageView.UpdateGravity(_arrowImageViewGravity);
    }

    private void SetupPopup(Context context, IAttributeSet attrs)
    {
        _logger.Info("SetupPopup");
        // Modal keeps touches outside from reaching views behind the popup while it is open. The
        // prompt position puts any prompt view above the list.
        _listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.listPopupWindowStyle)
        {
            AnchorView = this,
            Modal = true,
            PromptPosition = ListPopupWindow.PositionPromptAbove
        };

        // Attribute width and offset are set only when present, so the popup keeps its default
        // otherwise.
        if (_dropDownWidth != null)
        {
            _listPopupWindow.Width = (int)_dropDownWidth;
        }

        if (_dropDownHorizontalOffset != null)
        {
            _listPopupWindow.HorizontalOffset = (int)_dropDownHorizontalOffset;
        }

        _listPopupWindow.DismissEvent += ListPopupWindowOnDismiss;
        
        // The full-screen setup runs last and overwrites the width and horizontal offset set
        // above.
        if (_useFullScreenDialog)
        {
            SetupFullScreenDialog();
        }
    }
    
    private void SetupBottomLine()
    {
        if (BottomLine != null)
        {
            // Shown only when the underline attribute was true; the layout is expected to contain
            // the line view.
            BottomLine.Visibility = _isUnderlined ? ViewStates.Visible : ViewStates.Gone;
            return;
        }

        _logger.DevError("This shouldn't happen");
    }

    private void SetupFullScreenDialog()
    {
        int height = Resources.System.DisplayMetrics.HeightPixels;
        int width = Resources.System.DisplayMetrics.WidthPixels;

        _listPopupWindow.Width = (int)(width * (1 - FullscreenPaddingCoefficient));
        _listPopupWindow.Height = (int)(height * (1 - FullscreenPaddingCoefficient));
        // Example on a 1080x1920 screen: width 918, height 1632, vertical offset -960 and
        // horizontal offset (int)(-70.2) = -70. The cast truncates toward zero.
        _listPopupWindow.VerticalOffset = (int)(-height * VerticalOffsetCoefficient);
        _listPopupWindow.HorizontalOffset = (int)(-width * HorizontalOffsetCoefficient);
    }
    
    private void ProcessAttributes(Context context, IAttributeSet attrs)
    {
        // The using declaration disposes the typed array when the method ends.
        using var typedArray = context.ObtainUnsortedStyledAttributes(
            attrs,
            Resource.Styleable.ctrader_DropdownBoxView);
        // Zero when the attribute is absent.
        _selectedTemplateId = typedArray.GetResourceId(
            Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_SelectedTemplate,
            0);

        _arrowImageViewGravity = GravityFlagsParser.Parse(
            typedArray.GetString(Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_DropDownArrowGravity));

        _isUnderlined = typedArray.GetBoolean(
            Resource.Styleable.ctrader_DropdownBoxView_spacer_MultipleLayouts_IsUnderlined,
            false);

        // A null value leaves the popup's own width in place (see SetupPopup).
        _dropDownWidth = typedArray.GetNullableFloatDimension(
            Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_DropDownWidth);

        _dropDownHorizontalOffset = typedArray.GetNullableFloatDimension(
            Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_DropDownHorizontalOffset);

        _useFullScreenDialog = typedArray.GetBoolean(
            Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_UseFullScreenDialog,
            false);

        _occupyAllWidthSpaceWithSpacer = typedArray.GetBoolean(
            Resource.Styleable.ctrader_DropdownBoxView_cb_MultipleLayouts_OccupyAllWidthSpaceWithSpacer,
            false);
    }

    private void ListPopupWindowOnDismiss(object sender, EventArgs e)
    {
        InstanceLog($"ListPopupWindowOnDismiss, id: {_idName}");
        _listPopupWindow.DismissEvent -= ListPopupWindowOnDismiss;
    }

    private void InstanceLog(string message)
    {
        _logger.Info($"{GetHashCode()} {message}");
    }
    
    /// <summary>
    /// Raised by the adapter for a clickable row: the row's item becomes the selection and the
    /// popup closes.
    /// </summary>
    private void AdapterOnItemIndexClicked(int itemIndex)
    {
        InstanceLog($"item clicked, index: {itemIndex}");
        SetSelectedItem(itemIndex);
        ClosePopupIfShown();
    }

    private void SetSelectedItem(int position)
    {
        // ElementAtOrDefault gives null for an index beyond the source or for a null element. The
        // current selection is then kept and an error is logged.
        var selectedItem = ItemsSource.NotNull().OfType<object>().ElementAtOrDefault(position);
        if (selectedItem == null)
        {
            _logger.Error("selectedItem was not found in combo box with multiple layout", false);
            return;
        }

        SelectedItem = selectedItem;
    }

    protected void ClosePopupIfShown()
    {
        InstanceLog($"ClosePopupIfShown, id: {_idName}, IsShowing: {_listPopupWindow?.IsShowing.ToString() ?? "null"}");

        if (!_listPopupWindow.IsShowing)
        {
            return;
        }

        InstanceLog("Popup is shown, dismissing");
        _listPopupWindow.Dismiss();
    }

    private void OnClick(object sender, EventArgs e)
    {
        InstanceLog($"OnClick start, id: {_idName}, Enabled: {Enabled}, IsShowing: {_listPopupWindow?.IsShowing.ToString() ?? "null"}");
        
        // Does nothing while the hosting activity is finishing, while the control is disabled or
        // while the popup is already open.
        if ((Context as Activity)?.IsFinishing == true || !Enabled || _listPopupWindow.IsShowing)
        {
            return;
        }

        InstanceLog($"OnClick started, id: {_idName}");
        // NotNeeded keeps the popup from taking input-method focus, so opening the list does not
        // bring up the soft keyboard.
        _listPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;
        _logger.Info("ShowPopup");
        _listPopupWindow.Show();
        // ListPopupWindow creates its ListView in Show, so the choice mode can only be set after
        // showing.
        _listPopupWindow.ListView.ChoiceMode = ChoiceMode.Single;
        
        int selectedPosition = ItemsSource.IndexOf(SelectedItem);

        InstanceLog($"selectedPosition = {selectedPosition}, SelectedItem = {SelectedItem.ToStringOrNullValue()}");

        // Scrolls to the current item only when it is in the source and the list has more than one
        // entry.
        if (selectedPosition >= 0 && ItemsSource?.GetCount() > 1)
        {
            _listPopupWindow.SetSelection(selectedPosition);
        }
        
        InstanceLog($"OnClick finished, id: {_idName}");
    }

    protected override void OnAttachedToWindow()
    {
        InstanceLog("OnAttachedToWindow started");
        // Runs before the base attach so the selected view and click handler exist by the time the
        // view is attached.
        CreateSelectedViewIfNeeded();
        
        base.OnAttachedToWindow();

        SetupDropDownArrow();
        SetupBottomLine();
        // Added on every attach and removed on detach, so each attach leaves exactly one
        // subscription.
        Adapter.ItemIndexClicked += AdapterOnItemIndexClicked;
        InstanceLog("OnAttachedToWindow finished");
    }

    private void CreateSelectedViewIfNeeded()
    {
        // Click is wired before the null check, so the popup opens also while nothing is selected.
        if (!_isClickSubscribed)
        {
            Click += OnClick;
            _isClickSubscribed = true;
        }

        // With nothing selected, the container keeps whatever view it already holds.
        if (SelectedItem == null)
        {
            return;
        }
        _logger.Info("CreateSelectedViewIfNeeded id: " + _idName);

        // A new view is created on each call and replaces all previous children of the container.
        _selectedView = Adapter.CreateSelectedItemView(SelectedItem, SelectedItemContainer, _selectedTemplateId);
        SelectedItemContainer.RemoveAllViews();
        SelectedItemContainer.AddView(_selectedView.Content);
    }

    protected override void OnDetachedFromWindow()
    {
        InstanceLog("OnDetachedFromWindow started id: " + _idName);
        // Clears the click flag so the next attach wires OnClick again through
        // CreateSelectedViewIfNeeded.
        ClosePopupIfShown();
        
        Click -= OnClick;
        _isClickSubscribed = false;
        ((IApplicationState)DroidInfrastructureServices.ForegroundUIThreadApplicationState).Deactivated -= OnApplicationStateDeactivated;
        Adapter.ItemIndexClicked -= AdapterOnItemIndexClicked;
        // Dismisses again without checking IsShowing, after the conditional close above.
        _listPopupWindow.Dismiss();
        
        base.OnDetachedFromWindow();
        InstanceLog("OnDetachedFromWindow finished");
    }
    
    private FrameLayout SelectedItemContainer => FindViewById<FrameLayout>(Resource.Id.combo_box_multiple_layout_selectedItemContainer);
    private ImageView ArrowImageView => FindViewById<ImageView>(Resource.Id.combo_box_multiple_layout_arrow);
    private Android.Views.View BottomLine => FindViewById<Android.Views.View>(Resource.Id.combo_box_multiple_layout_bottomLine);

    /// <summary>
    /// Any visibility change, of this view or an ancestor, closes an open popup.
    /// </summary>
    protected override void OnVisibilityChanged(Android.Views.View changedView, ViewStates visibility)
    {
        base.OnVisibilityChanged(changedView, visibility);

        if (_listPopupWindow?.IsShowing == true)
        {
            _listPopupWindow.Dismiss();
        }
    }
}
