/*
 * Extends the combo box adapter with an optional footer row, added after the data items. A
 * non-zero FooterTemplateId turns the footer on and adds one to Count. The last position is then
 * served from FooterDataContext and FooterTemplateId instead of the items source. The footer view
 * comes from a registered creator, or from the base logic if none is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

public class ComboBoxAdapterWithFooter : ComboBoxAdapter
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ComboBoxAdapterWithFooter");

    private int _footerTemplateId;
    public Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView>? _footerCreator;

    public ComboBoxAdapterWithFooter(Context context) : base(context)
    {
    }
    
    protected ComboBoxAdapterWithFooter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public int FooterTemplateId
    {
        get => _footerTemplateId;
        set
        {
            // A changed id notifies the list, so Count and the footer row update at once.
            if(_footerTemplateId == value)
                return;
            _footerTemplateId = value;
            NotifyDataSetChanged();
        }
    }

    private bool HasFooter => FooterTemplateId != 0;

    /// <summary>
    /// Worked example: 3 items with a footer give Count 4, and position 3 is the footer.
    /// </summary>
    public override int Count => base.Count + (HasFooter ? 1 : 0);

    public INotifyPropertyChanged? FooterDataContext { get; set; }

    protected override IListItemView CreateBindableView(object? dataContext, ViewGroup? parent, int templateId)
    {
        // A creator is used only for the footer template. Without one, the footer view is built by
        // the base logic.
        if (_footerCreator != null && templateId == FooterTemplateId)
            return _footerCreator.Invoke(BindingContext.LayoutInflaterHolder, dataContext, parent!, templateId);

        return base.CreateBindableView(dataContext, parent, templateId);
    }
    
    public ComboBoxAdapterWithFooter SetFooterViewCreator(
        Func<ILayoutInflaterHolder, object?, ViewGroup, int, BaseListItemView> footerCreator)
    {
        _footerCreator = footerCreator;
        return this;
    }

    /// <summary>
    /// GetDropDownView and GetView both short-circuit the footer position, so the base class never
    /// looks up an item past the end of the source.
    /// </summary>
    public override View GetDropDownView(int position, View convertView, ViewGroup parent)
    {
        if (IsFooterPosition(position))
            return GetBindableView(convertView, FooterDataContext, parent, FooterTemplateId);

        return base.GetDropDownView(position, convertView, parent);
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        if (IsFooterPosition(position))
            return GetBindableView(convertView, FooterDataContext, parent, FooterTemplateId);

        return base.GetView(position, convertView, parent);
    }

    public override object GetRawItem(int position)
    {
        // Returns the footer's data context in place of a source item. It may be null if
        // FooterDataContext was never set.
        if (IsFooterPosition(position))
            return FooterDataContext!;
        
        return base.GetRawItem(position);
    }

    public bool IsFooterPosition(int position)
    {
        // Uses the overridden Count, so the footer index is always one past the last data item.
        return HasFooter && (position == Count - 1);
    }

    protected override void SetItemsSource(IEnumerable value)
    {
        _logger.Info($"Set items source {value}");
        base.SetItemsSource(value);
    }
}
