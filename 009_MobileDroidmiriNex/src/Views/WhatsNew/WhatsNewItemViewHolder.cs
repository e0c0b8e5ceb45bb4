/*
 * Recycler view holder that shows one what's-new entry: a title, an icon chosen by type, a
 * description that can hold a clickable link, and a nested list of sub-items. CreateBindings wires
 * the view model to the views. The description reaches its view through the DescriptionText
 * property, whose setter picks plain or linked text by the bound item's type.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.WhatsNew;

namespace Mobile.Droid.miriNex.Views.WhatsNew
{
  public class WhatsNewItemViewHolder : BaseRecyclerViewHolder<WhatsNewItem>
  {
    private string _descriptionText;

    public WhatsNewItemViewHolder(View view, IAndroidBindingContext context) : base(view, context)
    {
    }

    public string DescriptionText
    {
      get => _descriptionText;
      // Runs on each one-way update of Description. For a WhatsNewItemWithLink, the text shown
      // comes from the item itself, not from the value just stored.
      set
      {
        _descriptionText = value;
        if (DescriptionView == null)
          return;
        if (DataContext is WhatsNewItemWithLink itemWithLink)
          SetClickableText(itemWithLink);
        else
          DescriptionView.Text = _descriptionText;
      }
    }

    /// <summary>
    /// Each view property looks its view up again on every access rather than caching it.
    /// </summary>
    private ImageView IconView => FindViewById<ImageView>(Resource.Id.IconView);
    private TextView TitleView => FindViewById<TextView>(Resource.Id.TitleView);
    private TextViewWithUrl DescriptionView => FindViewById<TextViewWithUrl>(Resource.Id.DescriptionView);
    private DecoratedRecyclerView SubItemsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.SubItemsRecyclerView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<WhatsNewItem>, WhatsNewItem> bindingSet)
    {
      base.CreateBindings(view, bindingSet);
      
      bindingSet.BindText(TitleView, vm => vm.Title)
        .BindProperty(this, v => v.DescriptionText, vm => vm.Description, BindingMode.OneWay)
        .BindVisibility(DescriptionView, vm => vm.Description, NullToGoneNotNullToVisibleConverter.Instance)
        .BindDrawableId(
          IconView,
          vm => vm.IconType, i =>
            i switch
            {
              WhatsNewIconType.NewFeature => Resource.Drawable.icon_new_32,
              WhatsNewIconType.Update => Resource.Drawable.icon_update_32,
              WhatsNewIconType.Bug => Resource.Drawable.icon_bug_32,
              _ => Resource.Drawable.a_transparent
            });
      
      // The nested list gets its layout manager, holder creator and item layout before its items
      // source is bound. Sub-item holders are WhatsNewSubItemViewHolder instances, and the list is
      // hidden when SubItems is null.
      SubItemsRecyclerView.SetLayoutManager(new LinearLayoutManager(view.Context));
      SubItemsRecyclerView.SetViewHolderCreator((itemView, ctx) => new WhatsNewSubItemViewHolder(itemView, ctx));
      SubItemsRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.WhatsNewSubItemView));
      bindingSet.BindItemsSource(SubItemsRecyclerView, vm => vm.SubItems)
        .BindVisibility(SubItemsRecyclerView, vm => vm.SubItems, NullToGoneNotNullToVisibleConverter.Instance);
    }
    
    private void SetClickableText(WhatsNewItemWithLink itemWithLink)
    {
      if (DescriptionView == null)
        return;

      // If the description, the link text or the command is missing, the description is shown as
      // plain text with no link.
      if (itemWithLink.Description == null || itemWithLink.LinkCommand == null || itemWithLink.LinkText == null)
      {
        DescriptionView.Text = itemWithLink.Description;
        return;
      }

      // Otherwise the description is set as a pattern, the link text fills its placeholder, and
      // the command is attached with underlining off.
      DescriptionView.SetPattern(itemWithLink.Description);
      DescriptionView.SetUrlPlaceholder(itemWithLink.LinkText);
      DescriptionView.Command = itemWithLink.LinkCommand;
      DescriptionView.UnderlineText = false;
    }
  }
}
