/*
 * Supplies the rows of the combo box popup, building each row through a template selector and
 * binding it to its item. The source is any enumerable; when it raises collection-change events,
 * it is weakly subscribed so each change refreshes the whole list. GetView asks the selector for a
 * view type and layout, reuses a recycled row when both layout and clickability match, and
 * otherwise creates and tags a new one. Clicks on clickable rows are turned into list positions
 * and raised as ItemIndexClicked, which the combo box uses to set its selection. The closed-state
 * view of the selected item is also created here through the selector.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Binding;
using Core.Binding.Attributes;
using Core.Binding.Exceptions;
using Core.Binding.Extensions;
using Core.Binding.WeakSubscription;
using Core.Tools.Application.Instrumentation.Log;
using Context = Android.Content.Context;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

public class ComboBoxWithMultipleLayoutsAdapter : BaseAdapter
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger();
    private IEnumerable _itemsSource;
    private IExtendedTemplateSelectorForComboBox _itemTemplateSelector;
    private IDisposable _subscription;

    public ComboBoxWithMultipleLayoutsAdapter(Context context)
    {
        Context = context;

        // The binding context starts with no data context; each row view gets its own DataContext
        // in GetBindableView.
        var androidBindingContext = new AndroidBindingContext(
            new SimpleLayoutInflaterHolder(LayoutInflater.From(context)),
            null /* no DataContext by default */);
        
        BindingContext = androidBindingContext;

        if (BindingContext == null)
        {
            throw new BindingCoreException("bindingContext is null during MvxAdapter creation - Adapter's should only be created when a specific binding context has been placed on the stack");
        }
    }
    
    protected ComboBoxWithMultipleLayoutsAdapter(nint javaReference, JniHandleOwnership transfer) : base(
        javaReference,
        transfer)
    {
    }

    private Context Context { get; }

    private IAndroidBindingContext BindingContext { get; }

    [SetToNullAfterBinding]
    public IEnumerable ItemsSource
    {
        get => _itemsSource;
        set => SetItemsSource(value);
    }

    /// <summary>
    /// Zero rows when there is no source.
    /// </summary>
    public override int Count => ItemsSource?.GetCount() ?? 0;

    public IExtendedTemplateSelectorForComboBox ItemTemplateSelector
    {
        get => _itemTemplateSelector;
        set
        {
            if (_itemTemplateSelector == value)
            {
                return;
            }

            _itemTemplateSelector = value;
            // With no source there are no rows to redraw, so a new selector only triggers a
            // refresh once a source exists.
            if (_itemsSource == null)
            {
                return;
            }

            NotifyDataSetChanged();
        }
    }
    
    public event Action<int> ItemIndexClicked;
    
    private void SetItemsSource(IEnumerable value)
    {
        // Reference equality: assigning the same collection again keeps the current subscription.
        if (_itemsSource == value)
        {
            return;
        }

        // The old source's subscription is disposed before switching, so its changes stop
        // refreshing this adapter.
        _subscription?.Dispose();
        _subscription = null;

        _itemsSource = value;

        if (_itemsSource != null && !(_itemsSource is IList))
        {
            _logger.Warn("You are currently binding to IEnumerable - this can be inefficient, especially for large collections. Binding to IList is more efficient.");
        }

        INotifyCollectionChanged newObservable = _itemsSource as INotifyCollectionChanged;
        if (newObservable != null)
        {
            // A weak subscription, so the source collection does not keep the adapter alive.
            _subscription = newObservable.WeakSubscribe(OnItemsSourceCollectionChanged);
        }

        NotifyDataSetChanged();
    }

    private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        NotifyDataSetChanged(e);
    }

    /// <summary>
    /// The change arguments are ignored; every kind of change refreshes the whole list.
    /// </summary>
    private void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
    {
        RealNotifyDataSetChanged();
    }
    
    public override void NotifyDataSetChanged()
    {
        RealNotifyDataSetChanged();
    }

    private void RealNotifyDataSetChanged()
    {
        try
        {
            // A zero handle means the Java peer is gone, so there is no native adapter to notify.
            if (Handle == IntPtr.Zero)
            {
                return;
            }
            
            base.NotifyDataSetChanged();
        }
        catch (Exception exception)
        {
            _logger.Info(
                exception,
                "Exception masked during Adapter RealNotifyDataSetChanged " +
                "Are you trying to update your collection from a background task? " +
                "See http://goo.gl/0nW0L6");
            _logger.DevError("Exception masked during Adapter RealNotifyDataSetChanged Are you trying to update your collection from a background task? See http://goo.gl/0nW0L6");
        }
    }

    public int GetPosition(object item)
    {
        return ItemsSource!.GetPosition(item);
    }

    /// <summary>
    /// Rows read their items from ItemsSource by position, not through GetItem.
    /// </summary>
    public override Java.Lang.Object GetItem(int position)
    {
        return null;
    }
    
    public override long GetItemId(int position)
    {
        // The position is used as the row id.
        return position;
    }

    public override View GetDropDownView(int position, View convertView, ViewGroup parent)
    {
        // The popup rows and the ordinary rows use the same view.
        return GetView(position, convertView, parent);
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        if (ItemsSource == null)
        {
            _logger.DevError("GetView called when ItemsSource is null");
            return null;
        }

        return GetBindableView(position, convertView, parent);
    }

    private View GetBindableView(int position, View convertView, ViewGroup parent)
    {
        var dataContext = ItemsSource.ElementAt(position);

        // The view type for the item picks the layout id, which is also the template id stored on
        // the row view.
        int itemLayoutId = ItemTemplateSelector.NotNull().GetItemLayoutId(
            ItemTemplateSelector.NotNull().GetItemViewType(dataContext));

        BaseListItemView bindableView;
        // A recycled view is reused only when it was built for the same layout and clickability;
        // otherwise a new view is created and tagged with its wrapper so it can be reused later.
        if (convertView?.Tag is BaseListItemView recycledView && recycledView.TemplateId == itemLayoutId
            && recycledView.Content.HasOnClickListeners == IsClickable(dataContext))
        {
            bindableView = recycledView;
            // A reused row is localized again before it is bound to its new item.
            bindableView.Localize();
        }
        else
        {
            bindableView = CreateBindableView(dataContext, parent, itemLayoutId);
            bindableView.Content.Tag = bindableView;
        }

        // The row is told which item it will show before its DataContext is replaced.
        bindableView.WillUseItemView(dataContext);

        bindableView.DataContext = dataContext;

        View view = bindableView.Content;
        return view;
    }

    private BaseListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
    {
        int itemViewType = ItemTemplateSelector.NotNull().GetItemViewType(dataContext);
        // The selector supplies a creator for the view type; the row is initialized once, when
        // created.
        BaseListItemView bindableView = ItemTemplateSelector.NotNull().GetViewCreator(itemViewType).Invoke(
            BindingContext.LayoutInflaterHolder,
            dataContext,
            parent, 
            templateId);

        bindableView.Initialize();

        // Only clickable items get a click handler. That is why recycling compares
        // HasOnClickListeners, so a row wired for clicks is not reused for a non-clickable item,
        // or the other way round.
        if (IsClickable(dataContext))
        {
            // Wrapped as a weak handler, so the row's click event does not keep the adapter alive.
            bindableView.Content.Click += new EventHandler(ItemOnClick).AsWeak();
        }

        return bindableView;
    }

    private bool IsClickable(object dataContext)
    {
        // Without a selector every item counts as clickable.
        return ItemTemplateSelector == null || ItemTemplateSelector.IsClickable(dataContext);
    }

    private void ItemOnClick(object sender, EventArgs e)
    {
        // Rows not currently placed in a ListView are ignored.
        View senderAsView = (View)sender;
        ListView parent = senderAsView?.Parent as ListView;

        if (parent == null)
        {
            return;
        }

        // The list maps the row view back to its position, which is the index into ItemsSource
        // used by the combo box.
        int index = parent.GetPositionForView(senderAsView);

        ItemIndexClicked.Raise(index);
    }
    
    public BaseListItemView CreateSelectedItemView(object dataContext, ViewGroup parent, int templateId)
    {
        // Returns null when no template selector is set.
        return ItemTemplateSelector?.CreateSelectedItem(BindingContext.LayoutInflaterHolder, dataContext, parent);
    }
}
