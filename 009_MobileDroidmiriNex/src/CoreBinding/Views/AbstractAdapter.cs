/*
 * Adapts any IEnumerable to an Android list adapter. SetItemsSource swaps the source,
 * re-subscribes to its CollectionChanged when it has one, and refreshes the list. Count, position
 * and item lookups go through extension methods on IEnumerable. GetView and GetDropDownView pick a
 * template id and pass it to GetBindableView. That method reuses a recycled row built with the
 * same template, or creates one through CreateBindableView, then sets the row's data context.
 * Every refresh goes through RealNotifyDataSetChanged, which skips a zero Java handle and logs
 * failures instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Binding.Attributes;
using Core.Binding.Extensions;
using Core.Binding.WeakSubscription;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

/// <summary>
/// List adapter over any IEnumerable. Each row is a list item view inflated from ItemTemplateId
/// (DropDownItemTemplateId for drop-down rows) whose data context is the item; a collection that
/// raises CollectionChanged refreshes the adapter.
/// </summary>
public abstract class AbstractAdapter : BaseAdapter
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AbstractAdapter));

    private IEnumerable _itemsSource;
    private IDisposable _subscription;
    private int _itemTemplateId;
    private int _dropDownItemTemplateId;

    /// <summary>
    /// bindingContext is required because rows are created from its LayoutInflaterHolder. Context
    /// may be null, and then a plain text row takes its context from the parent.
    /// </summary>
    protected AbstractAdapter(Context context, IAndroidBindingContext bindingContext)
    {
        Context = context;
        BindingContext = bindingContext ?? throw new ArgumentNullException(nameof(bindingContext));
    }

    /// <summary>
    /// Constructor for an existing Java reference; Context and BindingContext are left null here.
    /// </summary>
    protected AbstractAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    protected Context Context { get; }

    protected IAndroidBindingContext BindingContext { get; }

    public int ItemTemplateId
    {
        get => _itemTemplateId;
        set
        {
            // Setting the same id does nothing. A new id refreshes only when a source exists,
            // because without one Count is zero and there are no rows to rebuild.
            if (_itemTemplateId == value)
            {
                return;
            }

            _itemTemplateId = value;
            if (_itemsSource != null)
            {
                NotifyDataSetChanged();
            }
        }
    }

    /// <summary>
    /// Zero means drop-down rows use ItemTemplateId.
    /// </summary>
    public int DropDownItemTemplateId
    {
        get => _dropDownItemTemplateId;
        set
        {
            if (_dropDownItemTemplateId == value)
            {
                return;
            }

            _dropDownItemTemplateId = value;
            if (_itemsSource != null)
            {
                NotifyDataSetChanged();
            }
        }
    }

    [SetToNullAfterBinding]
    public IEnumerable ItemsSource
    {
        get => _itemsSource;
        // Routed through the virtual SetItemsSource so subclasses can react to a new source.
        set => SetItemsSource(value);
    }

    public override int Count => _itemsSource?.GetCount() ?? 0;

    protected virtual void SetItemsSource(IEnumerable value)
    {
        // Compared by reference, so assigning the same collection again neither re-subscribes nor
        // refreshes, even if its contents changed.
        if (ReferenceEquals(_itemsSource, value))
        {
            return;
        }

        // The old subscription ends before the field changes, so events from a replaced collection
        // no longer refresh this adapter.
        _subscription?.Dispose();
        _subscription = null;

        _itemsSource = value;

        if (_itemsSource is INotifyCollectionChanged observable)
        {
            _subscription = observable.WeakSubscribe(OnItemsSourceCollectionChanged);
        }

        NotifyDataSetChanged();
    }

    private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        NotifyDataSetChanged(e);
    }

    /// <summary>
    /// Overridable so a subclass can use the change details. The base ignores e and does a full
    /// refresh.
    /// </summary>
    public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
    {
        RealNotifyDataSetChanged();
    }

    public override void NotifyDataSetChanged()
    {
        RealNotifyDataSetChanged();
    }

    protected virtual void RealNotifyDataSetChanged()
    {
        try
        {
            // A zero Handle means there is no Java object to notify, so the call is skipped.
            if (Handle == IntPtr.Zero)
            {
                return;
            }

            base.NotifyDataSetChanged();
        }
        catch (Exception exception)
        {
            // A failing observer must not break the collection change that triggered it.
            _logger.Info(exception, "Exception masked during adapter RealNotifyDataSetChanged");
        }
    }

    public int GetPosition(object item) => _itemsSource?.GetPosition(item) ?? -1;

    public virtual object GetRawItem(int position) => _itemsSource?.ElementAt(position);

    /// <summary>
    /// Items that are not Java objects come back as null here. GetRawItem gives the managed item.
    /// </summary>
    public override Java.Lang.Object GetItem(int position) => GetRawItem(position) as Java.Lang.Object;

    /// <summary>
    /// The position doubles as the id, so an item's id changes when it moves.
    /// </summary>
    public override long GetItemId(int position) => position;

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        return GetView(position, convertView, parent, ItemTemplateId);
    }

    public override View GetDropDownView(int position, View convertView, ViewGroup parent)
    {
        // Zero means unset. For example, DropDownItemTemplateId 0 with ItemTemplateId 5 renders
        // drop-down rows with template 5.
        var templateId = DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId;
        return GetView(position, convertView, parent, templateId);
    }

    protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId)
    {
        if (_itemsSource == null)
        {
            _logger.Warn("GetView called when ItemsSource is null");
            return null;
        }

        return GetBindableView(convertView, GetRawItem(position), parent, templateId);
    }

    /// <summary>
    /// Reuses convertView when it was built for the same template, else builds a new row; either
    /// way the row's data context becomes <paramref name="dataContext"/>.
    /// </summary>
    protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
    {
        if (templateId == 0)
        {
            // No template: the item's text in a plain text view.
            var textView = convertView as TextView ?? new TextView(Context ?? parent?.Context);
            // Any recycled TextView is reused. A new one takes Context, or the parent's context
            // when Context is null. A null item gives null text.
            textView.Text = dataContext?.ToString();
            return textView;
        }

        IListItemView itemView;
        // Reuse needs a tag that is an IListItemView and also a matching TemplateId. A row built
        // with template 5 is not reused for template 7, so main and drop-down rows with different
        // templates never share views.
        if (convertView?.Tag is IListItemView recycled && recycled.TemplateId == templateId)
        {
            itemView = recycled;
        }
        else
        {
            itemView = CreateBindableView(dataContext, parent, templateId);
            // The item view is stored in the content's Tag so a later call can recognise it as a
            // recycled row.
            itemView.Content.Tag = itemView as Java.Lang.Object;
        }

        // Set on both paths, so a reused row is rebound to the new item.
        itemView.DataContext = dataContext;
        return itemView.Content;
    }

    /// <summary>
    /// Overridable factory. The base builds a ListItemView from the binding context's layout
    /// inflater holder.
    /// </summary>
    protected virtual IListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
    {
        return new ListItemView(BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _subscription?.Dispose();
            _subscription = null;
        }

        base.Dispose(disposing);
    }
}
