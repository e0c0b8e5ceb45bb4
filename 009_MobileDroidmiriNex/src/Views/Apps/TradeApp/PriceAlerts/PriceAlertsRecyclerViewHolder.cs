/*
 * Binds one price alert row to its view model. Symbol name, condition and price are shown as text,
 * the symbol state becomes a status icon, and a close image is wired to the alert's cancel
 * command.
 */
using System.Linq.Expressions;
using Android.Widget;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    public class PriceAlertsRecyclerViewHolder : BaseRecyclerViewHolder<IPriceAlertViewModel>
    {
        public PriceAlertsRecyclerViewHolder(Android.Views.View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void CreateBindings(Android.Views.View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IPriceAlertViewModel>, IPriceAlertViewModel> bindingSet)
        {
            bindingSet
                .BindText(SymbolName, vm => vm.SymbolName)
                .BindText(Condition, vm => vm.ConditionString)
                .BindText(Price, vm => vm.PriceString)
                .BindImageResourceFromId(Status, vm => vm.SymbolStatus.Value.SymbolState, SymbolStateToImageIdConverter.Instance)
                .BindClickAndEnability(CloseButton, vm => vm.CancelPriceAlertCommand);
        }

        /// <summary>
        /// Each view property is expression-bodied, so every access runs a new FindViewById on the
        /// item view instead of reading a cached reference.
        /// </summary>
        private TextView SymbolName => ItemView.FindViewById<TextView>(Resource.Id.symbolName);
        private TextView Condition => ItemView.FindViewById<TextView>(Resource.Id.condition);
        private TextView Price => ItemView.FindViewById<TextView>(Resource.Id.price);
        private ImageView Status => ItemView.FindViewById<ImageView>(Resource.Id.symbolStatus);
        private ImageView CloseButton => ItemView.FindViewById<ImageView>(Resource.Id.closeButton);
    }
}
