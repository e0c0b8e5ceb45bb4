/*
 * A combo box variant that uses ComboBoxAdapterWithFooter, reading the footer template id from its
 * own XML attribute. While the view is attached, it listens to the popup's item clicks. A click on
 * the footer row raises FooterClick, and any click handled there closes the popup.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.Attributes;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes; 

[Register("mirinex.ComboBoxWithFooter")]
public class ComboBoxWithFooter : ComboBox
{
    public ComboBoxWithFooter(Context context, IAttributeSet attrs) : base(context, attrs, new ComboBoxAdapterWithFooter(context))
    {
        using var typedArray = context.ObtainUnsortedStyledAttributes(attrs, new[]
        {
            2130903041
        });

        // Runs after the base constructor has set up the adapter. Assigning the id notifies the
        // adapter, so the footer row appears immediately.
        Adapter.FooterTemplateId = typedArray.GetResourceId(0, 0);
    }
    
    protected ComboBoxWithFooter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Hides the base property with a cast. This holds because the constructor above always passes
    /// a ComboBoxAdapterWithFooter.
    /// </summary>
    public new ComboBoxAdapterWithFooter Adapter => (ComboBoxAdapterWithFooter)base.Adapter;

    [SetToNullAfterBinding]
    public INotifyPropertyChanged? FooterDataContext
    {
        get => Adapter.FooterDataContext;
        set => Adapter.FooterDataContext = value;
    }

    public event EventHandler? FooterClick;

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // The subscription is removed in OnDetachedFromWindow before the base detach logic runs.
        ListPopupWindow.ItemClick += OnPopupItemClick;
    }

    protected override void OnDetachedFromWindow()
    {
        ListPopupWindow.ItemClick -= OnPopupItemClick;
        base.OnDetachedFromWindow();
    }

    private void OnPopupItemClick(object? sender, AdapterView.ItemClickEventArgs e)
    {
        if(Adapter.IsFooterPosition(e.Position))
            FooterClick?.Invoke(this, EventArgs.Empty);
        
        ClosePopupIfShown();
    }
}
