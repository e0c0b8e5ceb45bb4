/*
 * Recycler view holder for one what's-new sub-item that binds its Title and Description to two
 * text views; the parent item holder's nested list creates these holders.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.WhatsNew;

namespace Mobile.Droid.miriNex.Views.WhatsNew
{
  public class WhatsNewSubItemViewHolder : BaseRecyclerViewHolder<WhatsNewSubItem>
  {
    public WhatsNewSubItemViewHolder(View view, IAndroidBindingContext context) : base(view, context)
    {
    }

    private TextView TitleView => FindViewById<TextView>(Resource.Id.WhatsNewSubItemTitleView);
    private TextView DescriptionView => FindViewById<TextView>(Resource.Id.WhatsNewSubItemDescriptionView);
    
    /// <summary>
    /// Base bindings are created first; both text views are looked up by id on each access.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<WhatsNewSubItem>, WhatsNewSubItem> bindingSet)
    {
      base.CreateBindings(view, bindingSet);

      bindingSet
        .BindText(TitleView, vm => vm.Title)
        .BindText(DescriptionView, vm => vm.Description);
    }
  }
}
