/*
 * Shows an economic-calendar feed row with its title, currency and time text. It has two tap
 * targets: the affected-symbols button runs ShowAffectedSymbolsCommand, and a tap on the rest of
 * the row runs ShowDetailsCommand.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// Feed row of an economic calendar event: its name, currency and time; a tap opens the event's details, its button
    /// the symbols of its currency.
    /// </summary>
    public class EconomicCalendarItemViewHolder : BaseRecyclerViewHolder<IEconomicCalendarItemViewModel>
    {
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.title_text_view);
        private TextView CurrencyTextView => FindViewById<TextView>(Resource.Id.currency_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);
        private Button AffectedSymbolsButton => FindViewById<Button>(Resource.Id.affected_symbols_button);

        public EconomicCalendarItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IEconomicCalendarItemViewModel>, IEconomicCalendarItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The caption is assigned inside CreateBindings because this holder has no Localize
            // override.
            AffectedSymbolsButton.Text = MobileStrings.AffectedSymbols;
            // The whole row view is bound to ShowDetailsCommand, separately from the button's own
            // click. Only BindClick is used, so nothing here binds the enabled state to either
            // command.
            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindText(CurrencyTextView, vm => vm.Currency)
                .BindText(TimeTextView, vm => vm.TimeViewModel.Value)
                .BindClick(AffectedSymbolsButton, vm => vm.ShowAffectedSymbolsCommand)
                .BindClick(view, vm => vm.ShowDetailsCommand);
        }
    }
}
