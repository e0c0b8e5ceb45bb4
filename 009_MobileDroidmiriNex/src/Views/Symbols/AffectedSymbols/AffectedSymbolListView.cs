/*
 * A full-screen list of symbols in a recycler view. Every row uses the shared text_row layout and
 * the nested holder. The holder binds name and description and sends a row tap to the item's
 * overview command. The selector and holder creator are set when the layout is created, before the
 * items binding fills the list.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Symbols.AffectedSymbols;

namespace Mobile.Droid.miriNex.Views.Symbols.AffectedSymbols
{
    /// <summary>
    /// The symbols of a currency (an economic event's or a broker message's), one row a symbol with its description; a tap
    /// opens the symbol's overview.
    /// </summary>
    public class AffectedSymbolListView : BaseFullScreenFragment<AffectedSymbolListViewModel>
    {
        protected override int LayoutId => Resource.Layout.affected_symbol_list_view;

        private DecoratedRecyclerView ItemsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.affectedSymbolListRecyclerView);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // One layout for every row; the nested holder relies on the name and value text ids of
            // that layout.
            ItemsRecyclerView.SetItemTemplateSelector(new MvxDefaultTemplateSelector(Resource.Layout.text_row));
            ItemsRecyclerView.SetViewHolderCreator((itemView, context) => new AffectedSymbolViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<AffectedSymbolListViewModel>, AffectedSymbolListViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindItemsSource(ItemsRecyclerView, vm => vm.Items);
        }

        /// <summary>
        /// The holder is private to this view, its only creator.
        /// </summary>
        private sealed class AffectedSymbolViewHolder : BaseRecyclerViewHolder<IAffectedSymbolItemViewModel>
        {
            public AffectedSymbolViewHolder(View view, IAndroidBindingContext context) : base(view, context)
            {
            }

            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IAffectedSymbolItemViewModel>, IAffectedSymbolItemViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // The two text views are looked up once, when the bindings are made. The click
                // goes on the row's root view, so the whole row is the tap area.
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.text_row_name), vm => vm.Name)
                    .BindText(FindViewById<TextView>(Resource.Id.text_row_value), vm => vm.Description)
                    .BindClick(view, vm => vm.ShowSymbolOverviewCommand);
            }
        }
    }
}
