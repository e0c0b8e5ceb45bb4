/*
 * A combo box control that shows the chosen item in an inline container and lets the user pick
 * another from a modal ListPopupWindow fed by a ComboBoxAdapter. XML attributes are read first,
 * because they decide which layout is inflated and how the popup is sized. A tap opens the popup
 * and preselects the current item. The adapter reports the tapped index, which is turned into
 * SelectedItem, rebuilds the inline view and closes the popup. The popup is also closed when the
 * foreground app state is deactivated and when the view is detached.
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
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.Attributes;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Controls;
using Mobile.Droid.Infrastructure;
using DisposableTypedArray = Mobile.Droid.miriNex.Extensions.AndroidContextExtensions.DisposableTypedArray;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

[Register("mirinex.ComboBox")]
public class ComboBox : ConstraintLayout, IEnableControl
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ComboBox));

    /// <summary>
    /// These coefficients are fractions of the screen size and are used only by
    /// SetupFullScreenDialog.
    /// </summary>
    private const double HorizontalOffsetCoefficient = 0.065;
    private const double VerticalOffsetCoefficient = 0.5;
    private const double FullscreenPaddingCoefficient = 0.15;

    private GravityFlags _arrowImageViewGravity;
    private float? _dropDownHorizontalOffset;
    private float? _dropDownWidth;

    private bool _isUnderlined;

    private bool _occupyAllWidthSpaceWithSpacer;
    private object? _selectedItem;
    private int _selectedTemplateId;
    private BaseListItemView? _selectedView;
    private bool _useFullScreenDialog;

    protected ListPopupWindow ListPopupWindow;

    public ComboBox(Context context, IAttributeSet attrs) : this(context, attrs, new ComboBoxAdapter(context))
    {
        _logger.Info($"{nameof(ComboBox)} ctor1");
    }

    /// <summary>
    /// Order matters. Adapter must exist before ProcessAttributes writes its ItemTemplateId. The
    /// attributes must be read before inflation, because the spacer flag picks the layout. They
    /// must also be read before SetupPopup, which uses the width, offset and fullscreen values.
    /// </summary>
    protected ComboBox(Context context, IAttributeSet? attrs, ComboBoxAdapter adapter) : base(context, attrs)
    {
        _logger.Info($"{nameof(ComboBox)} ctor2 started");
        Adapter = adapter;
        Adapter.ItemIndexClicked += AdapterOnItemIndexClicked;

        ProcessAttributes(context, attrs!);
        var layoutId = _occupyAllWidthSpaceWithSpacer ? 2131427719 : 2131427969;
        LayoutInflater.From(Context).NotNull().Inflate(layoutId, this, true);

        SetupPopup(context, attrs!);
        ListPopupWindow.SetAdapter(Adapter);

        DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated += OnApplicationStateDeactivated;
        _logger.Info($"{nameof(ComboBox)} ctor2 finished");
    }

    /// <summary>
    /// Used when the runtime wraps an existing Java instance, and runs none of the setup done by
    /// the other constructor.
    /// </summary>
    protected ComboBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        _logger.Info($"{nameof(ComboBox)} ctor3");
    }

    public ComboBoxAdapter Adapter { get; }

    [SetToNullAfterBinding]
    public object? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Both sides are typed object, so == compares references. An equal but distinct
            // instance still counts as a change and rebuilds the selected view.
            if (_selectedItem == value)
                return;

            InstanceLog($"Set SelectedItem to {value.ToStringOrNullValue()}");

            _selectedItem = value;
            CreateSelectedViewIfNeeded();

            if (_selectedView is not null)
                _selectedView.DataContext = _selectedItem;

            // The event is raised with a null sender, so handlers must read SelectedItem from the
            // control itself.
            SelectedItemChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    public event EventHandler? SelectedItemChanged;

    [SetToNullAfterBinding]
    public IEnumerable? ItemsSource
    {
        get => Adapter.ItemsSource;
        set
        {
            InstanceLog($"Set ItemsSource to {value.ToStringOrNullValue()}");
            Adapter.ItemsSource = value;
        }
    }

    private FrameLayout SelectedItemContainer => FindViewById<FrameLayout>(2131231850)!;
    private ImageView ArrowImageView => FindViewById<ImageView>(2131231847)!;
    private View BottomLine => FindViewById(2131231849)!;

    private void SetupBottomLine()
    {
        BottomLine.Visibility = _isUnderlined ? ViewStates.Visible : ViewStates.Gone;
    }

    private void OnApplicationStateDeactivated()
    {
        ClosePopupIfShown();
    }

    private void SetupDropDownArrow()
    {
        ArrowImageView.UpdateGravity(_arrowImageViewGravity);
    }

    private void SetupPopup(Context context, IAttributeSet? attrs)
    {
        ListPopupWindow = new ListPopupWindow(Context, attrs, 2130903743)
        {
            AnchorView = this,
            Modal = true,
            PromptPosition = (int)GravityFlags.NoGravity
        };

        if (_dropDownWidth != null)
            ListPopupWindow.Width = (int)_dropDownWidth.Value;
        if (_dropDownHorizontalOffset != null)
            ListPopupWindow.HorizontalOffset = (int)_dropDownHorizontalOffset.Value;

        ListPopupWindow.DismissEvent += ListPopupWindowOnDismiss;

        // Runs last so that its size and offsets replace any dropDownWidth or horizontal offset
        // set from attributes.
        if (_useFullScreenDialog)
            SetupFullScreenDialog();
    }

    private void SetupFullScreenDialog()
    {
        var screenHeight = Resources.System!.DisplayMetrics!.HeightPixels;
        var screenWidth = Resources.System.DisplayMetrics.WidthPixels;
        // Worked example on a 1080x1920 screen: width 918, height 1632, vertical offset -960,
        // horizontal offset -70, since the int cast truncates -70.2 toward zero.
        ListPopupWindow.Width = (int)(screenWidth * (1 - FullscreenPaddingCoefficient));
        ListPopupWindow.Height = (int)(screenHeight * (1 - FullscreenPaddingCoefficient));
        ListPopupWindow.VerticalOffset = (int)(0 - screenHeight * VerticalOffsetCoefficient);
        ListPopupWindow.HorizontalOffset = (int)(0 - screenWidth * HorizontalOffsetCoefficient);
    }

    private void ProcessAttributes(Context context, IAttributeSet attrs)
    {
        // Each Get call's index is a position in the array passed here, not a resource value. An
        // attribute left unset falls back to 0, false or null.
        using var typedArray = context.ObtainUnsortedStyledAttributes(attrs, new[]
        {
            2130903042,
            2130903040,
            2130903043,
            2130903045,
            2130903055,
            2130903049,
            2130903044,
            2130903048
        });

        Adapter.ItemTemplateId = typedArray.GetResourceId(0, 0);
        _selectedTemplateId = typedArray.GetResourceId(1, 0);
        _arrowImageViewGravity = GravityFlagsParser.Parse(typedArray.GetString(2));
        _isUnderlined = typedArray.GetBoolean(5, false);
        _dropDownWidth = typedArray.GetNullableFloatDimension(4);
        _dropDownHorizontalOffset = typedArray.GetNullableFloatDimension(3);
        _useFullScreenDialog = typedArray.GetBoolean(7, false);
        _occupyAllWidthSpaceWithSpacer = typedArray.GetBoolean(6, false);
    }

    private void ListPopupWindowOnDismiss(object? sender, EventArgs e)
    {
        InstanceLog(nameof(ListPopupWindowOnDismiss));
        ListPopupWindow.DismissEvent -= ListPopupWindowOnDismiss;
    }

    private void InstanceLog(string message)
    {
        _logger.Info($"{GetHashCode()} {message}");
    }

    private void AdapterOnItemIndexClicked(int itemIndex)
    {
        var item = (ItemsSource?.OfType<object>()).ElementAtOrDefault(itemIndex);
        // Items that expose IsEnabled false are ignored, and the popup stays open.
        if (item is IIsEnabled { IsEnabled: false })
            return;

        InstanceLog($"item clicked, index: {itemIndex}");
        SetSelectedItem(itemIndex);
        ClosePopupIfShown();
    }

    private void SetSelectedItem(int position)
    {
        var selectedItem = ItemsSource!.OfType<object>().ElementAtOrDefault(position);
        // A null here means the index was past the end or the entry itself was null. The current
        // selection is then kept.
        if (selectedItem is null)
        {
            _logger.Error("selectedItem was not found");
            return;
        }

        SelectedItem = selectedItem;
    }

    protected void ClosePopupIfShown()
    {
        InstanceLog(nameof(ClosePopupIfShown));

        if (!ListPopupWindow.IsShowing)
            return;

        InstanceLog("Popup is shown, dismissing");
        ListPopupWindow.Dismiss();
    }

    private void OnClick(object? sender, EventArgs e)
    {
        // Does nothing while the activity is finishing, while the control is disabled, or while
        // the popup is already up.
        if (Context is Activity { IsFinishing: true } || !Enabled || ListPopupWindow.IsShowing)
            return;

        InstanceLog("OnClick started");

        ListPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;

        _logger.Info("ShowPopup");
        ListPopupWindow.Show();

        // ListView is only available once Show has run, so this must come after it.
        ListPopupWindow.ListView!.ChoiceMode = ChoiceMode.Single;

        var selectedPosition = ItemsSource.IndexOf(SelectedItem);
        InstanceLog($"{nameof(selectedPosition)} = {selectedPosition}, {nameof(SelectedItem)} = {SelectedItem.ToStringOrNullValue()}");
        // A negative position means SelectedItem is not in ItemsSource, so nothing is preselected.
        if (selectedPosition >= 0)
            ListPopupWindow.SetSelection(selectedPosition);

        InstanceLog("OnClick finished");
    }

    protected override void OnAttachedToWindow()
    {
        InstanceLog("OnAttachedToWindow started");
        // Builds the inline view for a SelectedItem that was assigned before attachment.
        CreateSelectedViewIfNeeded();
        base.OnAttachedToWindow();

        SetupDropDownArrow();
        SetupBottomLine();
        // Paired with the removal in OnDetachedFromWindow, so repeated attach and detach does not
        // stack handlers.
        Click += OnClick;

        InstanceLog("OnAttachedToWindow finished");
    }

    private void CreateSelectedViewIfNeeded()
    {
        // With nothing selected, the container keeps its inflated content.
        if (SelectedItem == null)
            return;

        // A new view is created on every call. The adapter needs a selected-item creator set
        // before any item is selected, or NotNull fails.
        _selectedView = Adapter.CreateSelectedItemView(SelectedItem, SelectedItemContainer, _selectedTemplateId);
        SelectedItemContainer.RemoveAllViews();
        SelectedItemContainer.AddView(_selectedView.Content);
    }

    protected override void OnDetachedFromWindow()
    {
        InstanceLog("OnDetachedFromWindow started");
        ClosePopupIfShown();
        Click -= OnClick;
        DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated -= OnApplicationStateDeactivated;
        // Called unconditionally after ClosePopupIfShown, so the popup is dismissed even if
        // IsShowing was already false.
        ListPopupWindow.Dismiss();
        base.OnDetachedFromWindow();
        InstanceLog("OnDetachedFromWindow finished");
    }

    protected override void Dispose(bool disposing)
    {
        _logger.Info(disposing ? "Disposing" : "Finalizing");
        base.Dispose(disposing);
    }
}
