/*
 * Full-screen fragment showing the what's-new list. It inflates the WhatsNewView layout, tells its
 * recycler view how to build item and footer holders, binds the items to the view model's Items,
 * and gives the footer the view model itself as its data context.
 */
using System.ComponentModel;
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.WhatsNew;

namespace Mobile.Droid.miriNex.Views.WhatsNew
{
  public class WhatsNewView : BaseFullScreenFragment<IWhatsNewViewModel>
  {
    protected override int LayoutId => Resource.Layout.WhatsNewView;
    /// <summary>
    /// Looked up from the fragment's root view on each access, and null while there is none.
    /// </summary>
    private DecoratedRecyclerView RecyclerView => View?.FindViewById<DecoratedRecyclerView>(Resource.Id.RecyclerView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IWhatsNewViewModel>, IWhatsNewViewModel> bindingSet)
    {
      base.CreateBindings(view, bindingSet);
     
      RecyclerView.SetViewHolderCreator((itemView, context) => new WhatsNewItemViewHolder(itemView, context));
      RecyclerView.SetFooterViewHolderCreator((itemView, context) => new WhatsNewFooterViewHolder(itemView, context));
      
      // The view model is cast to INotifyPropertyChanged so it can serve as the footer's binding
      // context.
      bindingSet.BindItemsSource(RecyclerView, vm => vm.Items)
        .BindFooterContext(RecyclerView, vm => (INotifyPropertyChanged)vm);
    }
  }
}
