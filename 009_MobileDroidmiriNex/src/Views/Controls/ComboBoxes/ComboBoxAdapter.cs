/*
 * Adapter for the combo box drop-down. It builds item views either through a caller-supplied
 * creator or through the base bindable-view logic. When the creator is used, each view's click is
 * wired to raise ItemIndexClicked with the row position, which ComboBox turns into a selection.
 * The selected-item creator builds the separate inline view that ComboBox shows. Every data-change
 * notification first asserts it is running on the UI thread.
 */
using System;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

public class ComboBoxAdapter : AbstractAdapter
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ComboBoxAdapter));

    private Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView>? _dropdownItemViewCreator;
    private Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView>? _selectedItemViewCreator;

    public ComboBoxAdapter(Context context)
        : base(context,
            new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(context)), null))
    {
        _logger.Info($"{nameof(ComboBoxAdapter)} ctor 1");
    }

    protected ComboBoxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        _logger.Info($"{nameof(ComboBoxAdapter)} ctor 2");
    }

    public event Action<int>? ItemIndexClicked;

    /// <summary>
    /// Each notify override checks the UI thread before delegating, so a change raised from a
    /// background thread fails here instead of inside the list.
    /// </summary>
    public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs? e)
    {
        ThreadAssert.IsUI();
        base.NotifyDataSetChanged(e);
    }

    public override void NotifyDataSetChanged()
    {
        ThreadAssert.IsUI();
        base.NotifyDataSetChanged();
    }
    
    protected override void RealNotifyDataSetChanged()
    {
        ThreadAssert.IsUI();
        base.RealNotifyDataSetChanged();
    }

    public override void NotifyDataSetInvalidated()
    {
        ThreadAssert.IsUI();
        base.NotifyDataSetInvalidated();
    }

    private void InstanceLog(string message)
    {
        _logger.Info($"{GetHashCode()} {message}");
    }

    protected override IListItemView CreateBindableView(object? dataContext, ViewGroup? parent, int templateId)
    {
        InstanceLog($"{nameof(CreateBindableView)}, templateId: {templateId}");
        // The custom creator is used only for the drop-down item template. Any other template id,
        // or no creator, falls back to the base implementation.
        if (templateId != ItemTemplateId || _dropdownItemViewCreator == null)
            return base.CreateBindableView(dataContext, parent, templateId);

        var view = _dropdownItemViewCreator.Invoke(BindingContext.LayoutInflaterHolder, dataContext, parent!, templateId);
        // Only views from the custom creator get this handler, so index reporting depends on
        // SetDropdownItemViewCreator having been called. The handler is held weakly.
        view.Content.Click += new EventHandler(ItemOnClick).AsWeak();
        return view;
    }

    public BaseListItemView CreateSelectedItemView(object dataContext, ViewGroup parent, int templateId)
    {
        return _selectedItemViewCreator.NotNull().Invoke(BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
    }

    /// <summary>
    /// Returns the adapter so that calls can be chained.
    /// </summary>
    public ComboBoxAdapter SetDropdownItemViewCreator(
        Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView> itemCreator)
    {
        _dropdownItemViewCreator = itemCreator;
        return this;
    }

    public void SetSelectedItemViewCreator(
        Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView> selectedItemCreator)
    {
        _selectedItemViewCreator = selectedItemCreator;
    }

    private void ItemOnClick(object? sender, EventArgs e)
    {
        InstanceLog(nameof(ItemOnClick));
        var view = sender as View;
        // Rows not hosted directly in a ListView are ignored. GetPositionForView maps the clicked
        // row back to its index in the list.
        if (view?.Parent is not ListView parentView)
            return;

        var index = parentView.GetPositionForView(view);
        ItemIndexClicked.Raise(index);
    }

    protected override void Dispose(bool disposing)
    {
        _logger.Info(disposing ? "Disposing" : "Finalizing");
        base.Dispose(disposing);
    }
}
