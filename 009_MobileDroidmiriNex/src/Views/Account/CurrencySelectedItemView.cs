/*
 * Item view for the currency shown in a closed combo box, bound to a currency name string. It
 * matches the dropdown item view but adds a visibility binding, so the icon can be hidden
 * depending on the name. The live account form passes CreateAndInitialize to the adapter as the
 * selected item creator.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Account;

public class CurrencySelectedItemView : BaseListItemView<CurrencySelectedItemView, string>
{
    private CurrencySelectedItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(
        layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    private TextView CurrencyNameTextView => Content.FindViewById<TextView>(Resource.Id.CurrencyNameTextView);
    private ImageView CurrencyImageView => Content.FindViewById<ImageView>(Resource.Id.CurrencyImageView);

    /// <summary>
    /// The only way to build one, since the constructor is private; it calls Initialize before
    /// handing the view to the adapter.
    /// </summary>
    public static CurrencySelectedItemView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder,
        object dataContext, ViewGroup parent, int templateId)
    {
        var viewHolder = new CurrencySelectedItemView(layoutInflaterHolder, dataContext, parent, templateId);

        viewHolder.Initialize();

        return viewHolder;
    }

    protected override void CreateBindings(BindingDescriptionSet<CurrencySelectedItemView, string> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        // CurrencyNameToIconVisibilityConverter decides from the name alone whether
        // CurrencyImageView is shown.
        bindingSet
            .BindText(CurrencyNameTextView, currencyName => currencyName)
            .BindImageResourceFromId(CurrencyImageView, currencyName => currencyName, CurrencyNameToImageIdConverter.Instance)
            .BindVisibility(CurrencyImageView, currencyName => currencyName, CurrencyNameToIconVisibilityConverter.Instance);
    }
}
