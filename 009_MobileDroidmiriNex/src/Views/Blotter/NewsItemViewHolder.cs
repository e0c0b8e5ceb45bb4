using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// Feed row of a news article or a broker's message: its title, summary and time; a tap opens the details.
    /// </summary>
    public class NewsItemViewHolder : BaseRecyclerViewHolder<IFxStreetNewsItemViewModel>
    {
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.title_text_view);
        private TextView SummaryTextView => FindViewById<TextView>(Resource.Id.summary_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);

        public NewsItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IFxStreetNewsItemViewModel>, IFxStreetNewsItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindText(SummaryTextView, vm => vm.Summary)
                .BindText(TimeTextView, vm => vm.TimeViewModel.Value)
                .BindClick(view, vm => vm.ShowDetailsCommand);
        }
    }

    /// <summary>
    /// Feed row of a broker's message about some symbols: the news row, and its button that lists the symbols of the
    /// message's currency.
    /// </summary>
    public class BrokerNewsItemViewHolder : NewsItemViewHolder
    {
        private Button AffectedSymbolsButton => FindViewById<Button>(Resource.Id.affected_symbols_button);

        public BrokerNewsItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IFxStreetNewsItemViewModel>, IFxStreetNewsItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            AffectedSymbolsButton.Text = MobileStrings.AffectedSymbols;
            bindingSet.BindClick(AffectedSymbolsButton, vm => ((IBrokerNewsAffectedSymbolsItemViewModel)vm).ShowAffectedSymbolsCommand);
        }
    }
}
