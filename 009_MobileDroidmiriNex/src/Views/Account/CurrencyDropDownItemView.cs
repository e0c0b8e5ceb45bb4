/*
 * List item view for one row of the currency combo box dropdown, bound to a currency name string.
 * It shows the name as text and an icon whose resource id is converted from that name. The live
 * account form passes CreateAndInitialize to the combo box adapter as the dropdown item creator.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Account;

public class CurrencyDropDownItemView : BaseListItemView<CurrencyDropDownItemView, string>
{
    private CurrencyDropDownItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(
        layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    private TextView CurrencyNameTextView => Content.FindViewById<TextView>(Resource.Id.CurrencyNameTextView);
    private ImageView CurrencyImageView => Content.FindViewById<ImageView>(Resource.Id.CurrencyImageView);

    /// <summary>
    /// The only way to build one, since the constructor is private; Initialize runs before the view
    /// is returned, so the adapter always receives a view with its bindings created.
    /// </summary>
    public static CurrencyDropDownItemView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder,
        object dataContext, ViewGroup parent, int templateId)
    {
        var viewHolder = new CurrencyDropDownItemView(layoutInflaterHolder, dataContext, parent, templateId);

        viewHolder.Initialize();

        return viewHolder;
    }

    protected override void CreateBindings(BindingDescriptionSet<CurrencyDropDownItemView, string> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        // The data context is the currency string itself, so both bindings use the identity
        // selector.
        bindingSet
            .BindText(CurrencyNameTextView, currencyName => currencyName)
            .BindImageResourceFromId(CurrencyImageView, currencyName => currencyName, CurrencyNameToImageIdConverter.Instance);
    }
}
